/*
 * Command sends an int productId; the response returns one gear, changedInventorySlots, a DateTime
 * date and pickPoint as an int.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PickPointExchangeProductBuyCommandBody : Body
	{
		public int productId;
	}

	public class PickPointExchangeProductBuyResponseBody : Body
	{
		public PDAccountHeroGearEx accountHeroGear;
		public PDInventorySlot[] changedInventorySlots;
		public DateTime date;
		public int pickPoint;
	}
}
