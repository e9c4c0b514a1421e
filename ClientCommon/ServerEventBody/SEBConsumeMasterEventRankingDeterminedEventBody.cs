/*
 * Holds a single int ranking for the consume master event.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBConsumeMasterEventRankingDeterminedEventBody : Body
	{
		public int ranking;
	}
}
