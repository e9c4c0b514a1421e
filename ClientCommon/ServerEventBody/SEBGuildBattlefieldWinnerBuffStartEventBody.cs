/*
 * Gives the winner buff's remaining time as a float.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGuildBattlefieldWinnerBuffStartEventBody : Body
	{
		public float remainingTime;
	}
}
