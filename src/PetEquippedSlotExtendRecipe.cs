/// <summary>
/// The dia opening a pet slot costs.
/// </summary>
public class PetEquippedSlotExtendRecipe
{
	public PetEquippedSlotExtendRecipe(int nSlotId, int nUnOwnDia)
	{
		SlotId = nSlotId;
		UnOwnDia = nUnOwnDia;
	}

	public int SlotId { get; private set; }
	public int UnOwnDia { get; private set; }
}
