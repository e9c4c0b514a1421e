/// <summary>
/// The dia changing the element of gear at an elemental level costs.
/// </summary>
public class GearElementalChangeRecipe
{
	public GearElementalChangeRecipe(int nElementalLevel, long lnDia)
	{
		ElementalLevel = nElementalLevel;
		Dia = lnDia;
	}

	public int ElementalLevel { get; private set; }
	public long Dia { get; private set; }
}
