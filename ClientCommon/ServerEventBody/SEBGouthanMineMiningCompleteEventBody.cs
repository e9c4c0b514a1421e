/*
 * Holds the account hero id whose mining completed.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGouthanMineMiningCompleteEventBody : Body
	{
		public int accountHeroId;
	}
}
