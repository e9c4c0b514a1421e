/*
 * Command sends an int productId; the response returns one PDAccountHeroGearEx,
 * changedInventorySlots, a DateTime date and a long magicPowder value.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class MagicPowderExchangeProductBuyCommandBody : Body
	{
		public int productId;
	}

	public class MagicPowderExchangeProductBuyResponseBody : Body
	{
		public PDAccountHeroGearEx accountHeroGear;
		public PDInventorySlot[] changedInventorySlots;
		public DateTime date;
		public long magicPowder;
	}
}
