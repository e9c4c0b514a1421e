/*
 * Declares only an eventSubCode constant and no instance fields beyond Body.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeShipStartEventBody : Body
	{
		public const short eventSubCode = 224;
	}
}
