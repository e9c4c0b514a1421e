/*
 * Request is empty; the reply matches GuildBattlefieldGoldPraise's but has dia in place of gold
 * and ownGold.
 */
namespace ClientCommon.CommandBody
{
	public class GuildBattlefieldUnOwnDiaPraiseCommandBody : Body
	{
	}

	public class GuildBattlefieldUnOwnDiaPraiseResponseBody : Body
	{
		public int dia;
		public long exp;
		public int famePoint;
		public int level;
		public long rewardExp;
		public int rewardFamePoint;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
	}
}
