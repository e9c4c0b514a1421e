/*
 * Short codes 0 to 17 for events, packages and parties.
 */
namespace ClientCommon
{
	/// <summary>Result codes of a command reply (the reply's ReturnCode; 0 is success).</summary>
	public enum ReturnCode : short
	{
		/// <summary>
		/// Four names share 0; any of them compares equal to a reply of 0, but ToString on 0 may
		/// yield any of them, so compare values, not names.
		/// </summary>
		OK = 0,
		SUCCESS = 0,
		Success = 0,
		Successful = 0,
		AlreadyNotLevel = 1,
		EventPackageFull = 2,
		EventPackageNotFound = 3,
		EventParticipationLessNotify = 4,
		EventParticipationNotify = 5,
		EventParticipationNotifyAlready = 6,
		EventParticipationNotifyFull = 7,
		NotInsertedInventory = 8,
		NotLearned = 9,
		PackageDateOut = 10,
		PackageNotFound = 11,
		PartyAlquired = 12,
		PartyApplicationNotFound = 13,
		PartyIsLimit = 14,
		PartyNotFound = 15,
		PartyNotInLeader = 16,
		PartyNotInUser = 17,
	}
}
