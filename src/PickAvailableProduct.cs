/// <summary>
/// A product the item gacha can give; a gear product shows its gear.
/// </summary>
public class PickAvailableProduct
{
	public PickAvailableProduct(int nStoreId, int nCategoryId, int nItemId, int nSortNo, int nProductNo, int nType, int nGearId, int nGearGrade)
	{
		ItemId = nItemId;
		SortNo = nSortNo;
		ProductNo = nProductNo;
		Type = nType;
	}

	public int ItemId { get; private set; }
	public int SortNo { get; private set; }
	public int ProductNo { get; private set; }
	public int Type { get; private set; }
	public HeroGear HeroGear { get; set; }
}
