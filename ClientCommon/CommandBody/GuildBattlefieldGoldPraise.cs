/*
 * Request is empty; the reply returns gold and ownGold with exp, rewardExp, famePoint,
 * rewardFamePoint, level and five stat fields.
 */
namespace ClientCommon.CommandBody
{
	public class GuildBattlefieldGoldPraiseCommandBody : Body
	{
	}

	public class GuildBattlefieldGoldPraiseResponseBody : Body
	{
		public long exp;
		public int famePoint;
		public long gold;
		public int level;
		public long ownGold;
		public long rewardExp;
		public int rewardFamePoint;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
	}
}
