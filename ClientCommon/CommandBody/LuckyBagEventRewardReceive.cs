/*
 * Command sends an entryId; the response returns changedInventorySlots plus fullMoonBuffId and its
 * float fullMonnBuffRemainingTime.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class LuckyBagEventRewardReceiveCommandBody : Body
	{
		public int entryId;
	}

	public class LuckyBagEventRewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public float fullMonnBuffRemainingTime;
		public int fullMoonBuffId;
	}
}
