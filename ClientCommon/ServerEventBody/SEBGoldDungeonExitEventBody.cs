/*
 * Holds the continent id after leaving the gold dungeon.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGoldDungeonExitEventBody : Body
	{
		public int continentId;
	}
}
