/*
 * Empty Body subclass whose type expresses the lock.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeLockEventBody : Body
	{
	}
}
