/*
 * Empty command; the response returns the rearranged PDWarehouseSlot array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ArrangeWarehouseCommandBody : Body
	{
	}

	public class ArrangeWarehouseResponseBody : Body
	{
		public PDWarehouseSlot[] warehouseSlots;
	}
}
