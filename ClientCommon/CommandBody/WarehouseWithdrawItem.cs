/*
 * Withdraws withdrawCount items from a warehouse slot; the reply lists each changed inventory
 * slot.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class WarehouseWithdrawItemCommandBody : Body
	{
		public int withdrawCount;
		public int withdrawWarehouseSlotNo;
	}

	public class WarehouseWithdrawItemResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
