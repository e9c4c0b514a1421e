/*
 * Command sends an int ranking; the response lists the inventory slots that changed.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ConsumeMasterEventRewardReceiveCommandBody : Body
	{
		public int ranking;
	}

	public class ConsumeMasterEventRewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
