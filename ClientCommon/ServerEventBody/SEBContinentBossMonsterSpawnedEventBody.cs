/*
 * Holds only the continent id for a boss spawn.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBContinentBossMonsterSpawnedEventBody : Body
	{
		public int continentId;
	}
}
