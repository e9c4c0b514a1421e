/*
 * Reports team battlefield results: the winning team number, the hero's own point and ranking,
 * rewards in exp, achieve points and magic powder, and the updated exp, level, hp and stats.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTeamBattlefieldCompletedEventBody : Body
	{
		public int achievePoint;
		public long exp;
		public int hp;
		public int level;
		public long magicPowder;
		public int point;
		public int ranking;
		public int rewardAchievePoint;
		public long rewardExp;
		public long rewardMagicPowder;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
		public int winnerTeamNo;
	}
}
