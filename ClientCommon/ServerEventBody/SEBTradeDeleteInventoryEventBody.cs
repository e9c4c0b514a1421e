/*
 * Holds the trade slot number being removed.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeDeleteInventoryEventBody : Body
	{
		public int tradeSlotNo;
	}
}
