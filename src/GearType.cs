/// <summary>
/// Describes one gear type: its category, its display name, whether attribute and rune enchanting
/// are allowed, and the material item that attribute enchanting uses. Every value comes from the
/// constructor and is read-only afterwards.
/// </summary>
public class GearType
{
    public int GearTypeId { get; private set; }
    public int Category { get; private set; }
    public string Name { get; private set; }
    public string NameKey { get; private set; }
    public int AttrEnchantMaterialItemId { get; private set; }
    public bool AttrEnchantEnabled { get; private set; }
    public bool RuneEnchantEnabled { get; private set; }

    public GearType(int nGearTypeId, int nCategory, string sName, string sNameKey, int nAttrEnchantMaterialItemId, bool bAttrEnchantEnabled, bool bRuneEnchantEnabled)
    {
        GearTypeId = nGearTypeId;
        Category = nCategory;
        Name = sName;
        NameKey = sNameKey;
        AttrEnchantMaterialItemId = nAttrEnchantMaterialItemId;
        AttrEnchantEnabled = bAttrEnchantEnabled;
        RuneEnchantEnabled = bRuneEnchantEnabled;

        // Overwrites the sName just stored with the text found under sNameKey in
        // Config.instance.Dic, so the passed name never survives construction.
        Name = Config.instance.Dic[sNameKey];
    }
}
