/*
 * Command sends an int product id; the response reports dia and ownDia as ints, gold, ownGold and
 * magicPowder as longs, a sell count, and the changed inventory slots.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class BuyLimitedProductCommandBody : Body
	{
		public int productId;
	}

	public class BuyLimitedProductResponseBody : Body
	{
		public int dia;
		public int ownDia;
		public long gold;
		public long ownGold;
		public long magicPowder;
		public int sellCount;
		public PDInventorySlot[] changedInventorySlots;
	}
}
