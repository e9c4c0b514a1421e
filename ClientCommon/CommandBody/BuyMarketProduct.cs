/*
 * Command names a market product by Guid; the response returns changed slots, separate gear and
 * pet records, and dia and gold balances.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class BuyMarketProductCommandBody : Body
	{
		public Guid productId;
	}

	public class BuyMarketProductResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHeroGearEx accountHeroGear;
		public PDAccountHeroPetEx accountHeroPet;
		public int dia;
		public long gold;
	}
}
