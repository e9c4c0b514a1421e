/// <summary>
/// The cost and chance of raising an elemental level.
/// </summary>
public class GearElementalEnchantRecipe
{
	public GearElementalEnchantRecipe(int nElementalLevel, long lnGold, int nCardCount, int nSuccessRate)
	{
		Gold = lnGold;
	}

	public long Gold { get; private set; }
}
