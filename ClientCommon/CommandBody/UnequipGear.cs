/*
 * Unequips the gear in a gear slot; the reply gives an inventory slot number.
 */
namespace ClientCommon.CommandBody
{
	public class UnequipGearCommandBody : Body
	{
		public int gearSlotId;
	}

	public class UnequipGearResponseBody : Body
	{
		public int inventorySlotNo;
	}
}
