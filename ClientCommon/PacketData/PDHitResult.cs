/*
 * One hit's outcome: damage and hpDamage, block, critical and dodge flags, the abnormal state IDs,
 * and the long IDs of removed abnormal state effects.
 */
namespace ClientCommon.PacketData
{
	public class PDHitResult
	{
		public int abnormalStateId;
		public long abnormalStateInstanceId;
		public PDAttacker attacker;
		public int damage;
		public int hpDamage;
		public bool isBlocked;
		public bool isCritical;
		public bool isDodged;
		public PDVector3 position;
		public long[] removedAbnormalStateEffects;
		public int skillId;
		public int skillLevel;
	}
}
