/*
 * Command sends storyDungeonId; the response returns abnormalPlayRewarded, lastDifficulty,
 * playCount and two PDDungeonBestRecord arrays, bestRecords and myBestRecords.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class StoryDungeonInfoCommandBody : Body
	{
		public int storyDungeonId;
	}

	public class StoryDungeonInfoResponseBody : Body
	{
		public bool abnormalPlayRewarded;
		public PDDungeonBestRecord[] bestRecords;
		public int lastDifficulty;
		public PDDungeonBestRecord[] myBestRecords;
		public int playCount;
	}
}
