/*
 * Command sends an int ranking; the response lists the inventory slots that changed.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class BossSlayerEventRewardReceiveCommandBody : Body
	{
		public int ranking;
	}

	public class BossSlayerEventRewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
