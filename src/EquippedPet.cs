/// <summary>
/// A pet in one of the hero's pet slots.
/// </summary>
public class EquippedPet
{
	public EquippedPet(int nSlotId, HeroPet heroPet)
	{
		SlotId = nSlotId;
		HeroPet = heroPet;
	}

	public int SlotId { get; private set; }
	public HeroPet HeroPet { get; private set; }
}
