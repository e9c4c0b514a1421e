/*
 * Command sends an item id and an ownFirstUse flag; the response returns changed slots with gold
 * and ownGold as longs.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CreateJewelCommandBody : Body
	{
		public int createItemId;
		public bool ownFirstUse;
	}

	public class CreateJewelResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public long gold;
		public long ownGold;
	}
}
