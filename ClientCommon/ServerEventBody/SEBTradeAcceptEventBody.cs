/*
 * Empty Body subclass whose type is the trade acceptance.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeAcceptEventBody : Body
	{
	}
}
