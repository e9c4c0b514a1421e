/*
 * Rejecting a trade exchanges empty request and reply bodies.
 */
namespace ClientCommon.CommandBody
{
	public class TradeRejectCommandBody : Body
	{
	}

	public class TradeRejectResponseBody : Body
	{
	}
}
