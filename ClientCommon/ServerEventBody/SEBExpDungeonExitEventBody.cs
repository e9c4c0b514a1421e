/*
 * Holds the continent id returned with an exp dungeon exit.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBExpDungeonExitEventBody : Body
	{
		public int continentId;
	}
}
