/// <summary>
/// The gold handing an elemental level on costs.
/// </summary>
public class GearElementalLevelInheritRecipe
{
	public GearElementalLevelInheritRecipe(int nElementalLevel, long lnGold)
	{
		Gold = lnGold;
	}

	public long Gold { get; private set; }
}
