/*
 * Command names a product by Guid; the response returns an int dia and a long gold.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class ReceivedMarketProductCommandBody : Body
	{
		public Guid productId;
	}

	public class ReceivedMarketProductResponseBody : Body
	{
		public int dia;
		public long gold;
	}
}
