/// <summary>
/// The cost of handing an attribute enchant level on to another gear.
/// </summary>
public class GearAttrEnchantLevelInheritRecipe
{
	public GearAttrEnchantLevelInheritRecipe(int nAttrEnchantLevel, long lnGold, int nGoldRate, int nUnOwnDia)
	{
		Gold = lnGold;
	}

	public long Gold { get; private set; }
}
