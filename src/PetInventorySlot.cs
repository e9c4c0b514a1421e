/// <summary>
/// A slot of the pet inventory or the gacha pet warehouse.
/// </summary>
public class PetInventorySlot
{
	public PetInventorySlot(int nSlotNo, HeroPet heroPet)
	{
		SlotNo = nSlotNo;
		HeroPet = heroPet;
	}

	public int SlotNo { get; private set; }
	public HeroPet HeroPet { get; private set; }
}
