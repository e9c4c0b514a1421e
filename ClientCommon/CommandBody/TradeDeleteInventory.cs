/*
 * Removes the item in a trade slot; the reply gives an inventory slot number.
 */
namespace ClientCommon.CommandBody
{
	public class TradeDeleteInventoryCommandBody : Body
	{
		public int tradeSlotNo;
	}

	public class TradeDeleteInventoryResponseBody : Body
	{
		public int inventorySlotNo;
	}
}
