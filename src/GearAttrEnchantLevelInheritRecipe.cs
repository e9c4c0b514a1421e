/// <summary>
/// The cost of handing an attribute enchant level on to another gear.
/// </summary>
public class GearAttrEnchantLevelInheritRecipe
{
	public GearAttrEnchantLevelInheritRecipe(int nAttrEnchantLevel, long lnGold, int nGoldRate, int nUnOwnDia)
	{
		AttrEnchantLevel = nAttrEnchantLevel;
		Gold = lnGold;
		GoldRate = nGoldRate;
		UnOwnDia = nUnOwnDia;
	}

	public int AttrEnchantLevel { get; private set; }
	public long Gold { get; private set; }
	public int GoldRate { get; private set; }
	public int UnOwnDia { get; private set; }
}
