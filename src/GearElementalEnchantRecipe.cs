/// <summary>
/// The cost and chance of raising an elemental level.
/// </summary>
public class GearElementalEnchantRecipe
{
	public GearElementalEnchantRecipe(int nElementalLevel, long lnGold, int nCardCount, int nSuccessRate)
	{
		ElementalLevel = nElementalLevel;
		Gold = lnGold;
		CardCount = nCardCount;
		SuccessRate = nSuccessRate;
	}

	public int ElementalLevel { get; private set; }
	public long Gold { get; private set; }
	public int CardCount { get; private set; }
	public int SuccessRate { get; private set; }
}
