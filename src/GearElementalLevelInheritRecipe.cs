/// <summary>
/// The gold handing an elemental level on costs.
/// </summary>
public class GearElementalLevelInheritRecipe
{
	public GearElementalLevelInheritRecipe(int nElementalLevel, long lnGold)
	{
		ElementalLevel = nElementalLevel;
		Gold = lnGold;
	}

	public int ElementalLevel { get; private set; }
	public long Gold { get; private set; }
}
