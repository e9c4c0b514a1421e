/// <summary>
/// The cost of a rune enchant on gear of a tier and grade.
/// </summary>
public class GearRuneEnchantRecipe
{
	public GearRuneEnchantRecipe(int nTier, int nGrade, long lnGold, int nMaterialItemCount)
	{
		Tier = nTier;
		Grade = nGrade;
		Gold = lnGold;
		MaterialItemCount = nMaterialItemCount;
	}

	public int Tier { get; private set; }
	public int Grade { get; private set; }
	public long Gold { get; private set; }
	public int MaterialItemCount { get; private set; }
}
