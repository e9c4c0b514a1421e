/// <summary>
/// The dia and time opening a warehouse slot costs.
/// </summary>
public class WarehouseSlotExtendRecipe
{
	public WarehouseSlotExtendRecipe(int nSlotNo, int nUnOwnDia, int nRequiredTime)
	{
		SlotNo = nSlotNo;
		UnOwnDia = nUnOwnDia;
		RequiredTime = nRequiredTime;
	}

	public int SlotNo { get; private set; }
	public int UnOwnDia { get; private set; }
	public int RequiredTime { get; private set; }
}
