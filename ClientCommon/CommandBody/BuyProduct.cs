/*
 * Command sends an int product id and a count; the response reports dia and ownDia, gold, ownGold
 * and magicPowder, plus the changed inventory slots.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class BuyProductCommandBody : Body
	{
		public int productId;
		public int count;
	}

	public class BuyProductResponseBody : Body
	{
		public int dia;
		public int ownDia;
		public long gold;
		public long ownGold;
		public long magicPowder;
		public PDInventorySlot[] changedInventorySlots;
	}
}
