/*
 * Reports acquiredExp alongside exp, level, the four stats and the stat points.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBExpAcquisitionEventBody : Body
	{
		public long acquiredExp;
		public long exp;
		public int level;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
	}
}
