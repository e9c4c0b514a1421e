/*
 * One suppression quest round: target monster, kill count, round no and reward.
 */
namespace ClientCommon.PacketData
{
	public class PDSuppressionQuestRound
	{
		public int monsterCount;
		public int monsterId;
		public int monsterKillCount;
		public int no;
		public int rewardId;
	}
}
