/*
 * Command sends an int reward number; the response reports VIP level and point, long gold and
 * magic powder totals, and the changed slots.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class DailyActiveGetRewardCommandBody : Body
	{
		public int rewardNo;
	}

	public class DailyActiveGetRewardResponseBody : Body
	{
		public int vipLevel;
		public int vipPoint;
		public long totalOwnGold;
		public long totalMagicPowder;
		public PDInventorySlot[] changedInventorySlots;
	}
}
