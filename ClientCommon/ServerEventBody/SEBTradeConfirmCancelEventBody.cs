/*
 * Has no fields, so only the type expresses the confirm cancellation.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeConfirmCancelEventBody : Body
	{
	}
}
