/// <summary>
/// The cost and chance of an enchant level.
/// </summary>
public class GearEnchantRecipe
{
	/// <summary>
	/// Copies each argument into the matching read-only property without any check, so zero,
	/// negative or out-of-range counts and rates are stored exactly as given. ParseGameData creates
	/// one of these for each enchant recipe row in the server data.
	/// </summary>
	public GearEnchantRecipe(int nEnchantLevel, long lnGold, int nOrichalcumId, int nOrichalcumCount, int nSuccessRate, int nMaterial1ItemId, int nMaterial1ItemCount, int nMaterial2ItemId, int nMaterial2ItemCount, int nProtectionScrollCount)
	{
		EnchantLevel = nEnchantLevel;
		Gold = lnGold;
		OrichalcumId = nOrichalcumId;
		OrichalcumCount = nOrichalcumCount;
		SuccessRate = nSuccessRate;
		Material1ItemId = nMaterial1ItemId;
		Material1ItemCount = nMaterial1ItemCount;
		Material2ItemId = nMaterial2ItemId;
		Material2ItemCount = nMaterial2ItemCount;
		ProtectionScrollCount = nProtectionScrollCount;
	}

	public int EnchantLevel { get; private set; }
	/// <summary>
	/// Gold is the only long value in this class; all the other costs, ids and counts are ints.
	/// </summary>
	public long Gold { get; private set; }
	public int OrichalcumId { get; private set; }
	public int OrichalcumCount { get; private set; }
	public int SuccessRate { get; private set; }
	public int Material1ItemId { get; private set; }
	public int Material1ItemCount { get; private set; }
	public int Material2ItemId { get; private set; }
	public int Material2ItemCount { get; private set; }
	public int ProtectionScrollCount { get; private set; }
}
