/*
 * Command sends an int entry id; the response lists the inventory slots that changed.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AccumulateChargeRewardReceiveCommandBody : Body
	{
		public int entryId;
	}

	public class AccumulateChargeRewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
