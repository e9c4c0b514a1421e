/*
 * Trade confirmation exchanges empty request and reply bodies.
 */
namespace ClientCommon.CommandBody
{
	public class TradeConfirmCommandBody : Body
	{
	}

	public class TradeConfirmResponseBody : Body
	{
	}
}
