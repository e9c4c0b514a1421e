/*
 * Deposits depositCount items from an inventory slot; the reply lists each changed warehouse slot.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class WarehouseDepositItemCommandBody : Body
	{
		public int depositCount;
		public int depositInventorySlotNo;
	}

	public class WarehouseDepositItemResponseBody : Body
	{
		public PDWarehouseSlot[] changedWarehouseSlots;
	}
}
