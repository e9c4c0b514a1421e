/*
 * Uses a unique gear ticket from a slot; the reply returns changed inventory slots and gear
 * records as arrays.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class UseUniqueGearTicketCommandBody : Body
	{
		public int slotNo;
	}

	public class UseUniqueGearTicketResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHeroGearEx[] gears;
	}
}
