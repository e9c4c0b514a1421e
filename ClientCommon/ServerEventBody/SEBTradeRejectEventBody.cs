/*
 * Has no fields, so the rejection is shown solely by the class.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeRejectEventBody : Body
	{
	}
}
