/*
 * Arena defeat body with the hero's resulting exp, level, HP, stats and points, plus the rewardExp
 * and rewardAchievePoint amounts.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBArenaDefeatEventBody : Body
	{
		public int achievePoint;
		public long exp;
		public int hp;
		public int level;
		public int point;
		public int rewardAchievePoint;
		public long rewardExp;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
	}
}
