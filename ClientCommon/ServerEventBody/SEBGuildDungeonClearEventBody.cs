/*
 * Reports guild dungeon results: the ranking, rewards in exp, guild points and gold, and the
 * updated exp, level, hp, gold, guild point and stats.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGuildDungeonClearEventBody : Body
	{
		public long exp;
		public int guildPoint;
		public int hp;
		public int level;
		public long ownGold;
		public int ranking;
		public long rewardExp;
		public int rewardGuildPoint;
		public long rewardOwnGold;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
	}
}
