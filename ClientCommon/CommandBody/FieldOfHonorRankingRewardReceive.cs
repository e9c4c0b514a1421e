/*
 * Request is empty; the reply matches EssenceExchangeRoundRewardReceive's: changed slots, exp,
 * level and five stat fields including statPoint.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FieldOfHonorRankingRewardReceiveCommandBody : Body
	{
	}

	public class FieldOfHonorRankingRewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public long exp;
		public int level;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
	}
}
