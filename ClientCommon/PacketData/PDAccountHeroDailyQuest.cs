/*
 * The hero's daily quest state: chapter, completion, current round and reward ids.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroDailyQuest
	{
		public int chapterId;
		public bool completed;
		public PDDailyQuestRound currentRound;
		public int rewardId;
		public int rewardItemGroupId;
	}
}
