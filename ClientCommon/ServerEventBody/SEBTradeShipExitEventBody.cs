/*
 * Holds the continent id and declares its own eventSubCode constant.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeShipExitEventBody : Body
	{
		public const short eventSubCode = 221;

		public int continentId;
	}
}
