/*
 * Short result codes for party replies, numbered 0 to 17, with OK as 0.
 */
namespace ClientCommon
{
	/// <summary>Result codes of the party command replies (0 is success).</summary>
	public enum OperationReturnCode : short
	{
		/// <summary>
		/// OK is 0, so a default-initialised code field reads as success.
		/// </summary>
		OK = 0,
		PartyAlreadyJoinSeasonDungeon = 1,
		PartyBeingNotInMyParty = 2,
		PartyInvitationHasWithdrawned = 3,
		PartyInviteeInMyParty = 4,
		PartyInviteeNotInMyCharacterFriend = 5,
		PartyInviteeNotOnline = 6,
		PartyInviteePermissionDenied = 7,
		PartyMasterChangePermissionDenied = 8,
		PartyMemberCountFull = 9,
		PartyMemberDidntFind = 10,
		PartyMemberNotAllowedForTheDungeon = 11,
		PartyNameDuplicated = 12,
		PartyNotInQuestProgressing = 13,
		PartyRejectPermissionDenied = 14,
		PartyRequestedCharacterIdDidntFind = 15,
		/// <summary>
		/// The last two codes fall outside the Party prefix yet share the same numbering.
		/// </summary>
		RefundedPetFairy = 16,
		YourCoordinateConditionDoesNotAccord = 17,
	}
}
