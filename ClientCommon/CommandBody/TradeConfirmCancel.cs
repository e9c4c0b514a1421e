/*
 * Withdrawing a trade confirmation exchanges empty request and reply bodies.
 */
namespace ClientCommon.CommandBody
{
	public class TradeConfirmCancelCommandBody : Body
	{
	}

	public class TradeConfirmCancelResponseBody : Body
	{
	}
}
