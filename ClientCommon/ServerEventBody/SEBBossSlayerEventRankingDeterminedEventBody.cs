/*
 * Carries the ranking the boss slayer event determined.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBBossSlayerEventRankingDeterminedEventBody : Body
	{
		public int ranking;
	}
}
