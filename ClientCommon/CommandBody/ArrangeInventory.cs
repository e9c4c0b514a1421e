/*
 * Empty command; the response returns the complete rearranged inventory slot array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ArrangeInventoryCommandBody : Body
	{
	}

	public class ArrangeInventoryResponseBody : Body
	{
		public PDInventorySlot[] inventorySlots;
	}
}
