/*
 * Command sends an int day count; the response lists the inventory slots that changed.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class Day30RewardReceiveCommandBody : Body
	{
		public int receiveDays;
	}

	public class Day30RewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
