/*
 * Gives the remaining time before the guild disbands, as a float.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGuildDisbandStartEventBody : Body
	{
		public float disbandRemainingTime;
	}
}
