/*
 * Uses an exchange ticket from a slot; the reply returns changed inventory slots, gears and pets
 * as arrays.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class UseExchangeTicketCommandBody : Body
	{
		public int slotNo;
	}

	public class UseExchangeTicketResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHeroGearEx[] gears;
		public PDAccountHeroPetEx[] pets;
	}
}
