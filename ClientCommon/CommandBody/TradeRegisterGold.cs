/*
 * Registers a long gold amount into the trade; the reply is empty.
 */
namespace ClientCommon.CommandBody
{
	public class TradeRegisterGoldCommandBody : Body
	{
		public long gold;
	}

	public class TradeRegisterGoldResponseBody : Body
	{
	}
}
