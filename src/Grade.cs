/// <summary>
/// Read-only grade definition holding the highest gear attribute-enchant level and whether rune
/// enchanting is allowed.
/// </summary>
public class Grade
{
    public int GradeId { get; private set; }
    public string Name { get; private set; }
    public string NameKey { get; private set; }
    public int MaxGearAttrEnchantLevel { get; private set; }
    public bool RuneEnchantEnabled { get; private set; }

    public Grade(int nGradeId, string sName, string sNameKey, int nMaxGearAttrEnchantLevel, bool bRuneEnchantEnabled)
    {
        GradeId = nGradeId;
        Name = sName;
        NameKey = sNameKey;
        MaxGearAttrEnchantLevel = nMaxGearAttrEnchantLevel;
        RuneEnchantEnabled = bRuneEnchantEnabled;

        // Replaces the passed sName with the dictionary text stored under NameKey, which was
        // assigned just above.
        Name = Config.instance.Dic[NameKey];
    }
}
