/// <summary>
/// Pairs a gear type id with a rune id; both are set once.
/// </summary>
public class GearTypeRune
{
    public int GearType { get; private set; }
    public int RuneId { get; private set; }

    public GearTypeRune(int nGearType, int nRuneId)
    {
        GearType = nGearType;
        RuneId = nRuneId;
    }
}
