/*
 * Command sends an int entry id; the response lists the inventory slots that changed.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AccumulateConsumeRewardReceiveCommandBody : Body
	{
		public int entryId;
	}

	public class AccumulateConsumeRewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
