/*
 * Field-less Body subclass that marks a trade confirmation by its type.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeConfirmEventBody : Body
	{
	}
}
