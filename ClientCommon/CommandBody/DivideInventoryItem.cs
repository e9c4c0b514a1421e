/*
 * Splits an inventory slot's stack by divideCount; the reply names the newly created slot.
 */
namespace ClientCommon.CommandBody
{
	public class DivideInventoryItemCommandBody : Body
	{
		public int inventorySlotNo;
		public int divideCount;
	}

	public class DivideInventoryItemResponseBody : Body
	{
		public int newInventorySlotNo;
	}
}
