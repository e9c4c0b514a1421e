/*
 * Play count of one story dungeon, by storyDungeonId.
 */
namespace ClientCommon.PacketData
{
	public class PDStoryDungeonPlayCount
	{
		public int count;
		public int storyDungeonId;
	}
}
