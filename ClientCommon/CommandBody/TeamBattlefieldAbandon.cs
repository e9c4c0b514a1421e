/*
 * Empty command; the response returns achievePoint, exp and magicPowder next to separate reward*
 * fields for each, plus continentId, hp, level, point and the five stat values.
 */
namespace ClientCommon.CommandBody
{
	public class TeamBattlefieldAbandonCommandBody : Body
	{
	}

	public class TeamBattlefieldAbandonResponseBody : Body
	{
		public int achievePoint;
		public int continentId;
		public long exp;
		public int hp;
		public int level;
		public long magicPowder;
		public int point;
		public int rewardAchievePoint;
		public long rewardExp;
		public long rewardMagicPowder;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
	}
}
