/// <summary>
/// The cost of an attribute enchant level.
/// </summary>
public class GearAttrEnchantRecipe
{
	public GearAttrEnchantRecipe(int nAttrEnchantLevel, long lnGold, int nMaterialItemCount)
	{
		AttrEnchantLevel = nAttrEnchantLevel;
		Gold = lnGold;
		MaterialItemCount = nMaterialItemCount;
	}

	public int AttrEnchantLevel { get; private set; }
	public long Gold { get; private set; }
	public int MaterialItemCount { get; private set; }
}
