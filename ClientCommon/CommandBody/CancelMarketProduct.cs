/*
 * Command names a market product by Guid; the response returns changed slots, separate gear and
 * pet records, and a long gold value.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CancelMarketProductCommandBody : Body
	{
		public Guid productId;
	}

	public class CancelMarketProductResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHeroGearEx accountHeroGear;
		public PDAccountHeroPetEx accountHeroPet;
		public long gold;
	}
}
