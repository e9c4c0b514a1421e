/*
 * Holds the continent id returned on guild dungeon exit.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGuildDungeonExitEventBody : Body
	{
		public int continentId;
	}
}
