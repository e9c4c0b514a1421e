/*
 * Byte constants for party event numbers, running from 141 to 155, with 142 to 145 left unassigned
 * here.
 */
namespace ClientCommon
{
	/// <summary>Party server event names the party handlers give as their code.</summary>
	public static class GameEvent
	{
		/// <summary>
		/// As const bytes, these values are compiled into their callers and must stay within 0 to
		/// 255.
		/// </summary>
		public const byte PartiSettingsChange = 141;
		public const byte PartyDungeonAdvertisementEvent = 146;
		public const byte PartyDungeonMasterChanged = 147;
		public const byte PartyDungeonMemberBanished = 148;
		public const byte PartyDungeonMemberReadyChanged = 149;
		public const byte PartyInvitationReject = 150;
		public const byte PartyInvite = 151;
		public const byte PartyMasterChanged = 152;
		public const byte PartyMemberBanished = 153;
		public const byte PartyMemberEnter = 154;
		public const byte PartyMemberExit = 155;
	}
}
