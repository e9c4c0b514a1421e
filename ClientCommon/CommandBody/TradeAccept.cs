/*
 * Accepting a trade exchanges empty request and reply bodies; no data travels.
 */
namespace ClientCommon.CommandBody
{
	public class TradeAcceptCommandBody : Body
	{
	}

	public class TradeAcceptResponseBody : Body
	{
	}
}
