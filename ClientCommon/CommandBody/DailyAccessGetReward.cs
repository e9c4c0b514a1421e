/*
 * Command sends an int access time; the response returns the granted reward numbers and the
 * changed slots.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class DailyAccessGetRewardCommandBody : Body
	{
		public int accessTime;
	}

	public class DailyAccessGetRewardResponseBody : Body
	{
		public int[] rewardNos;
		public PDInventorySlot[] changedInventorySlots;
	}
}
