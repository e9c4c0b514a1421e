/*
 * Command names a product by Guid; the response returns one PDAccountHeroPetEx rather than a
 * market item.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PetDetailMarketProductCommandBody : Body
	{
		public Guid productId;
	}

	public class PetDetailMarketProductResponseBody : Body
	{
		public PDAccountHeroPetEx accountHeroPetEx;
	}
}
