/*
 * Command carries a count, an inventory slot number, a payment money type, a long price, a type
 * code, an int unOwnGold and a pet Guid; the response returns changed slots and a long gold value.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AddMarketProductCommandBody : Body
	{
		public int cm_Count;
		public int InventorySlotNo;
		public int paymentMoneyType;
		public long price;
		public int type;
		public int unOwnGold;
		public Guid accountHeroPetId;
	}

	public class AddMarketProductResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public long gold;
	}
}
