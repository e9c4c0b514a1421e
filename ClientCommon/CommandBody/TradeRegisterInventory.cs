/*
 * Puts an inventory slot's item into the trade; the reply gives a trade slot number.
 */
namespace ClientCommon.CommandBody
{
	public class TradeRegisterInventoryCommandBody : Body
	{
		public int slotNo;
	}

	public class TradeRegisterInventoryResponseBody : Body
	{
		public int tradeSlotNo;
	}
}
