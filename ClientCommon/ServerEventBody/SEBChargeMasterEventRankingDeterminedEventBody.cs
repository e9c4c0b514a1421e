/*
 * Carries the ranking the charge master event determined.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBChargeMasterEventRankingDeterminedEventBody : Body
	{
		public int ranking;
	}
}
