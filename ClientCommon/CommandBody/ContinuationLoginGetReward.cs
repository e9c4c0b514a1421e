/*
 * Empty command; the response returns the granted reward numbers as ints and the changed slots.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ContinuationLoginGetRewardCommandBody : Body
	{
	}

	public class ContinuationLoginGetRewardResponseBody : Body
	{
		public int[] rewardNos;
		public PDInventorySlot[] changedInventorySlots;
	}
}
