/*
 * Command body carrying four independent push-notification switches, each a plain boolean.
 */
namespace ClientCommon.CommandBody
{
	public class AccountPreferencesSettingCommandBody : Body
	{
		public bool pushEnabled;
		public bool trainingTimePushEnabled;
		public bool arenaRankingChangePushEnabled;
		public bool receiveMailPushEnabled;
	}
}
