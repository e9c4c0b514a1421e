/// <summary>
/// The shine orichalcum recipe, made of orichalcum and moonstone.
/// </summary>
public class ShineOrichalcumRecipe : Recipe
{
	public ShineOrichalcumRecipe(int nRecipeType, int nItemId, long lnRequiredGold, int nOrichalcumId, int nOrichalcumCount, int nMoonstoneId, int nMoonstoneCount) : base(nRecipeType, nItemId, lnRequiredGold, nOrichalcumId, nOrichalcumCount)
	{
		MoonstoneId = nMoonstoneId;
		MoonstoneCount = nMoonstoneCount;
	}

	public int MoonstoneId { get; private set; }
	public int MoonstoneCount { get; private set; }
}
