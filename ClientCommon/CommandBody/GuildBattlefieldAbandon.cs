/*
 * Request is empty; the reply returns continentId, hp, exp and rewardExp, magicPowder and
 * rewardMagicPowder, point, famePoint, level and stats.
 */
namespace ClientCommon.CommandBody
{
	public class GuildBattlefieldAbandonCommandBody : Body
	{
	}

	public class GuildBattlefieldAbandonResponseBody : Body
	{
		public int continentId;
		public long exp;
		public int famePoint;
		public int hp;
		public int level;
		public long magicPowder;
		public int point;
		public long rewardExp;
		public long rewardMagicPowder;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
	}
}
