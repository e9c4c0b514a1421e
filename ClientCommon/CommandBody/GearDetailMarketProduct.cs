/*
 * Request names a market productId Guid; the reply returns that gear as PDAccountHeroGearEx.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GearDetailMarketProductCommandBody : Body
	{
		public Guid productId;
	}

	public class GearDetailMarketProductResponseBody : Body
	{
		public PDAccountHeroGearEx accountHeroGearEx;
	}
}
