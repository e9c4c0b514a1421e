/*
 * Locking a trade exchanges empty request and reply bodies.
 */
namespace ClientCommon.CommandBody
{
	public class TradeLockCommandBody : Body
	{
	}

	public class TradeLockResponseBody : Body
	{
	}
}
