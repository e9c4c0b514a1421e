/*
 * A challenger-versus-target battle with both sides' IDs, names and rankings, and
 * isChallengerVictory for the winner.
 */
namespace ClientCommon.PacketData
{
	public class PDFieldOfHonorBattleRecord
	{
		public int challengerId;
		public string challengerName;
		public int challengerRanking;
		public bool isChallengerVictory;
		public int targetId;
		public string targetName;
		public int targetRanking;
	}
}
