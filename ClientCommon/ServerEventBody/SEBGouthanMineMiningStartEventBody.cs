/*
 * Pairs the mining hero id with the mineral instance id.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGouthanMineMiningStartEventBody : Body
	{
		public int accountHeroId;
		public long mineralInstanceId;
	}
}
