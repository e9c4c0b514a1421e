/*
 * Reports the changed inventory slots, gear records and gold amount after the trade.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBTradeCompleteEventBody : Body
	{
		public PDInventorySlot[] changeInventorySlots;
		public PDAccountHeroGearEx[] gears;
		public long gold;
	}
}
