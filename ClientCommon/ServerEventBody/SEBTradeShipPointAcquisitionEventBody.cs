/*
 * Holds the acquired point amount and declares an eventSubCode constant.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeShipPointAcquisitionEventBody : Body
	{
		public const short eventSubCode = 223;

		public int acquiredPoint;
	}
}
