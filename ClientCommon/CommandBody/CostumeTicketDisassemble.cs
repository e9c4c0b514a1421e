/*
 * Command sends an inventory slot number and count; the response lists the changed inventory
 * slots.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CostumeTicketDisassembleCommandBody : Body
	{
		public int slotNo;
		public int count;
	}

	public class CostumeTicketDisassembleResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
