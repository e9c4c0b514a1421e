/*
 * The hero's suppression quest state: chapter, completion and current round.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroSuppressionQuest
	{
		public int chapterId;
		public bool completed;
		public PDSuppressionQuestRound currentRound;
	}
}
