/*
 * Gives exp, level, fame points and stat values together with the exp and fame rewards, and has no
 * ranking field.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBFieldOfHonorDefeatEventBody : Body
	{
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
