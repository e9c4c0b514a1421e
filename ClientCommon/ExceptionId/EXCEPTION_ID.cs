/*
 * Numbers the party command errors from 1 to 14 as int constants.
 */
namespace ClientCommon.ExceptionId
{
	/// <summary>Error ids of the party commands.</summary>
	public static class EXCEPTION_ID
	{
		/// <summary>
		/// Because these are const, their values are copied into every assembly that reads them at
		/// compile time, so renumbering one means those callers must be rebuilt too.
		/// </summary>
		public const int PARTY_INTERNAL_SERVER_ERROR = 1;
		public const int PARTY_ALREADY_PARTY = 2;
		public const int PARTY_ALREADY_PARTY_APP = 3;
		public const int PARTY_NOT_PARTY = 4;
		public const int PARTY_NOT_PARTY_MASTER = 5;
		public const int PARTY_INVALID_MEMBER = 6;
		public const int PARTY_EXCEED_MAX_MEMBERS = 7;
		public const int PARTY_INTERNAL_SERVER_ERROR1 = 8;
		public const int PARTY_NOT_OWNER = 9;
		public const int PARTY_NO_SUCH_APPLICATION = 10;
		public const int PARTY_AUTO_ACCEPT_ON_STATE = 11;
		public const int PARTY_INVALID_ACCOUNT_HERO_ID = 12;
		public const int PARTY_SELF_INVITATION_IS_NOT_ALLOWED = 13;
		public const int PARTY_MEMBER_NOT_SAME_LOCATION = 14;
	}
}
