/*
 * Gives the trade slot number, type, item id, count and a gear record.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBTradeRegisterInventoryEventBody : Body
	{
		public PDAccountHeroGearEx accountHeroGear;
		public int count;
		public int itemId;
		public int tradeSlotNo;
		public int type;
	}
}
