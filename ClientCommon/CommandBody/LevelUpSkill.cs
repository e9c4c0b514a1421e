/*
 * Command names targetSkillId; the response returns gold, magicPowder and ownGold as long values,
 * while the required* costs and the degree and level fields are int.
 */
namespace ClientCommon.CommandBody
{
	public class LevelUpSkillCommandBody : Body
	{
		public int targetSkillId;
	}

	public class LevelUpSkillResponseBody : Body
	{
		public long gold;
		public long magicPowder;
		public long ownGold;
		public int requiredGold;
		public int requiredHeroLevel;
		public int requiredMagicPowder;
		public int requiredSkillDegree;
		public int skillDegree;
		public int skillLevel;
	}
}
