/*
 * Command sends sellCount and targetItemSlotNo; the response returns a long ownGold.
 */
namespace ClientCommon.CommandBody
{
	public class SellInventoryItemCommandBody : Body
	{
		public int sellCount;
		public int targetItemSlotNo;
	}

	public class SellInventoryItemResponseBody : Body
	{
		public long ownGold;
	}
}
