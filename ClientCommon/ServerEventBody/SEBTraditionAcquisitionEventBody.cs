/*
 * Gives the hero id, level and a tradition value.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTraditionAcquisitionEventBody : Body
	{
		public int accountHeroId;
		public int level;
		public int tradition;
	}
}
