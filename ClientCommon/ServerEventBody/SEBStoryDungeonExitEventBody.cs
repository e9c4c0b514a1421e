/*
 * Holds the continent id after leaving the story dungeon.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBStoryDungeonExitEventBody : Body
	{
		public int continentId;
	}
}
