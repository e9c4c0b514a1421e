/// <summary>
/// What a gear gets at an enchant level.
/// </summary>
public class GearEnchantLevelAttr
{
	public GearEnchantLevelAttr(int nGearId, int nEnchantLevel, int nAttrId, float fValue)
	{
		GearId = nGearId;
		EnchantLevel = nEnchantLevel;
		AttrId = nAttrId;
		Value = fValue;
	}

	public int GearId { get; private set; }
	public int EnchantLevel { get; private set; }
	public int AttrId { get; private set; }
	public float Value { get; private set; }
}
