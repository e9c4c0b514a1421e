/*
 * Leaving the trade ship sends nothing; the reply gives only a continent id.
 */
namespace ClientCommon.CommandBody
{
	public class TradeShipExitCommandBody : Body
	{
	}

	public class TradeShipExitResponseBody : Body
	{
		public int continentId;
	}
}
