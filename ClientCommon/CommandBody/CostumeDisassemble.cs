/*
 * Command sends an int costume id; the response lists the changed inventory slots.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CostumeDisassembleCommandBody : Body
	{
		public int id;
	}

	public class CostumeDisassembleResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
