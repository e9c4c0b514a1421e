/*
 * Command sends an int entry id; the response lists the inventory slots that changed.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ContinuationChargeRewardReceiveCommandBody : Body
	{
		public int entryId;
	}

	public class ContinuationChargeRewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
