/// <summary>
/// What an elemental level is worth.
/// </summary>
public class GearElementalLevel
{
	public GearElementalLevel(int nElementalLevel, int nValue)
	{
		ElementalLevel = nElementalLevel;
		Value = nValue;
	}

	public int ElementalLevel { get; private set; }
	public int Value { get; private set; }
}
