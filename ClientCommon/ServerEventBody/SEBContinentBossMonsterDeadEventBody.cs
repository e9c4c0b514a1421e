/*
 * Identifies the continent by id and the killer by name.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBContinentBossMonsterDeadEventBody : Body
	{
		public int continentId;
		public string killerName;
	}
}
