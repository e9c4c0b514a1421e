/*
 * Request identifies a round by continentId, round and turn; the reply returns changed slots plus
 * exp, level and all five stat fields.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class EssenceExchangeRoundRewardReceiveCommandBody : Body
	{
		public int continentId;
		public int round;
		public int turn;
	}

	public class EssenceExchangeRoundRewardReceiveResponseBody : Body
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
