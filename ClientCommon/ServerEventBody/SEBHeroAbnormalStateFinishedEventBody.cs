/*
 * Pairs the hero id with the id of the abnormal state instance that is ending.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBHeroAbnormalStateFinishedEventBody : Body
	{
		public long abnormalStateInstanceId;
		public int accountHeroId;
	}
}
