/// <summary>
/// What a gear gets at an attribute enchant level.
/// </summary>
public class GearAttrEnchantLevelAttr
{
	public GearAttrEnchantLevelAttr(int nGearId, int nAttrEnchantLevel, int nAttrId, float fValue)
	{
		AttrEnchantLevel = nAttrEnchantLevel;
		AttrId = nAttrId;
		Value = fValue;
	}

	public int AttrEnchantLevel { get; private set; }
	public int AttrId { get; private set; }
	public float Value { get; private set; }
}
