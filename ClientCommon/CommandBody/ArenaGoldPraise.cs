/*
 * Empty command; the response returns the hero's exp, level, stat values and free stat points,
 * gold and ownGold as longs, a fame point, and the reward exp and fame amounts granted.
 */
namespace ClientCommon.CommandBody
{
	public class ArenaGoldPraiseCommandBody : Body
	{
	}

	public class ArenaGoldPraiseResponseBody : Body
	{
		public long exp;
		public int famePoint;
		public long gold;
		public int level;
		public long ownGold;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
		public long rewardExp;
		public int rewardFamePoint;
	}
}
