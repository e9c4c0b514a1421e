/*
 * Holds a single fp value at sky dungeon start.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBSkyDungeonStartEventBody : Body
	{
		public int fp;
	}
}
