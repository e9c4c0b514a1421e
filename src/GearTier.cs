/// <summary>
/// A tier of gear.
/// </summary>
public class GearTier
{
	/// <summary>
	/// Stores a tier number, its elemental level cap and whether attribute enchanting is on;
	/// ParseGameData builds one of these per gear tier row.
	/// </summary>
	public GearTier(int nTier, int nMaxElementalLevel, bool bAttrEnchantEnabled)
	{
		Tier = nTier;
		MaxElementalLevel = nMaxElementalLevel;
		AttrEnchantEnabled = bAttrEnchantEnabled;
	}

	public int Tier { get; private set; }
	public int MaxElementalLevel { get; private set; }
	public bool AttrEnchantEnabled { get; private set; }
}
