/*
 * Cancelling a trade sends nothing and gets back a single long gold amount.
 */
namespace ClientCommon.CommandBody
{
	public class TradeCancelCommandBody : Body
	{
	}

	public class TradeCancelResponseBody : Body
	{
		public long gold;
	}
}
