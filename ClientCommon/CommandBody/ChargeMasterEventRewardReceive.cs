/*
 * Command sends an int ranking; the response lists the inventory slots that changed.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ChargeMasterEventRewardReceiveCommandBody : Body
	{
		public int ranking;
	}

	public class ChargeMasterEventRewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
