/// <summary>
/// The cost of handing an enchant level on to another gear.
/// </summary>
public class GearEnchantLevelInheritRecipe
{
	public GearEnchantLevelInheritRecipe(int nEnchantLevel, long lnGold, int nGoldRate, int nUnOwnDia)
	{
		Gold = lnGold;
	}

	public long Gold { get; private set; }
}
