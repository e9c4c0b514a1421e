/*
 * One quest round: target monster and count, kills so far, reward IDs and star grade.
 */
namespace ClientCommon.PacketData
{
	public class PDDailyQuestRound
	{
		public bool isStarGradeUp;
		public int monsterCount;
		public int monsterId;
		public int monsterKillCount;
		public int no;
		public int rewardId;
		public int rewardItemGroupId;
		public int starGrade;
	}
}
