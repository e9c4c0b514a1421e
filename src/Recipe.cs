/// <summary>
/// A making recipe: what it makes, its gold and its material. RecipeType tells the tables apart (2 rune, 3 jewel, 4 shine orichalcum).
/// </summary>
public class Recipe
{
	public Recipe(int nRecipeType, int nItemId, long lnRequiredGold, int nPieceId, int nCount)
	{
		RecipeType = nRecipeType;
		ItemId = nItemId;
		RequiredGold = lnRequiredGold;
		PieceId = nPieceId;
		Count = nCount;
	}

	public int RecipeType { get; private set; }
	public int ItemId { get; private set; }
	public long RequiredGold { get; private set; }
	public int PieceId { get; private set; }
	public int Count { get; private set; }
}
