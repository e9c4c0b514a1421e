/*
 * Command names a product by Guid; the response returns one PDMarketProductItem.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class MarketProductCommandBody : Body
	{
		public Guid productId;
	}

	public class MarketProductResponseBody : Body
	{
		public PDMarketProductItem marketProductItem;
	}
}
