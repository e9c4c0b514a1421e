/*
 * Holds the continent id returned on sky dungeon exit.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBSkyDungeonExitEventBody : Body
	{
		public int continentId;
	}
}
