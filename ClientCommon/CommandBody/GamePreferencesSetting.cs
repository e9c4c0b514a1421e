/*
 * Command body only, carrying four bool refusal flags.
 */
namespace ClientCommon.CommandBody
{
	public class GamePreferencesSettingCommandBody : Body
	{
		public bool dualRequestRefused;
		public bool partyInviteRefused;
		public bool tradeRequestRefused;
		public bool whisperRefused;
	}
}
