/*
 * Command sends withdrawCount and the source warehouse slot number; the response returns
 * changedInventorySlots.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PickWarehouseWithdrawItemCommandBody : Body
	{
		public int withdrawCount;
		public int withdrawPickWarehouseSlotNo;
	}

	public class PickWarehouseWithdrawItemResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
