/*
 * Unequips the pet in a placed-pet slot; the reply gives an inventory slot number.
 */
namespace ClientCommon.CommandBody
{
	public class UnequipPetCommandBody : Body
	{
		public int placedPetSlotId;
	}

	public class UnequipPetResponseBody : Body
	{
		public int placedPetInventorySlotNo;
	}
}
