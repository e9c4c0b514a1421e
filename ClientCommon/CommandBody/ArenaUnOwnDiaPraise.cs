/*
 * Empty command; the response returns a dia balance with the same exp, level, stat and fame fields
 * as the gold variant, but no gold fields.
 */
namespace ClientCommon.CommandBody
{
	public class ArenaUnOwnDiaPraiseCommandBody : Body
	{
	}

	public class ArenaUnOwnDiaPraiseResponseBody : Body
	{
		public int dia;
		public long exp;
		public int famePoint;
		public int level;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
		public long rewardExp;
		public int rewardFamePoint;
	}
}
