/*
 * Empty command; the response returns a PDMarketProductItem array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class MarketProductsCommandBody : Body
	{
	}

	public class MarketProductsResponseBody : Body
	{
		public PDMarketProductItem[] marketProductItems;
	}
}
