/*
 * Empty command; the response returns the rearranged PDPickWarehouseSlot array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ArrangePickWarehouseCommandBody : Body
	{
	}

	public class ArrangePickWarehouseResponseBody : Body
	{
		public PDPickWarehouseSlot[] pickWarehouseSlots;
	}
}
