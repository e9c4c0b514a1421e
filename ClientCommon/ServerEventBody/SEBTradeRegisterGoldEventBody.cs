/*
 * Holds the gold amount registered to the trade.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeRegisterGoldEventBody : Body
	{
		public long gold;
	}
}
