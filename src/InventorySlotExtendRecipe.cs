/// <summary>
/// Read-only record tying a slot number to a diamond amount and a required time, all set once by
/// the constructor.
/// </summary>
public class InventorySlotExtendRecipe
{
    #region Properties

    public int SlotNo { get; private set; }

    public int UnOwnDia { get; private set; }

    public int RequiredTime { get; private set; }

    #endregion

    #region Constructors

    public InventorySlotExtendRecipe(int nSlotNo, int nUnOwnDia, int nRequiredTime)
    {
        SlotNo = nSlotNo;
        UnOwnDia = nUnOwnDia;
        RequiredTime = nRequiredTime;
    }

    #endregion
}
