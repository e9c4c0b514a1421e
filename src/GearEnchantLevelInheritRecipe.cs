/// <summary>
/// The cost of handing an enchant level on to another gear.
/// </summary>
public class GearEnchantLevelInheritRecipe
{
	public GearEnchantLevelInheritRecipe(int nEnchantLevel, long lnGold, int nGoldRate, int nUnOwnDia)
	{
		EnchantLevel = nEnchantLevel;
		Gold = lnGold;
		GoldRate = nGoldRate;
		UnOwnDia = nUnOwnDia;
	}

	public int EnchantLevel { get; private set; }
	public long Gold { get; private set; }
	public int GoldRate { get; private set; }
	public int UnOwnDia { get; private set; }
}
