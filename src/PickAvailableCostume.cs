/// <summary>
/// A costume the costume gacha can give.
/// </summary>
public class PickAvailableCostume
{
	public PickAvailableCostume(int nStoreId, int nCategoryId, int nItemId, int nSortNo)
	{
		StoreId = nStoreId;
		CategoryId = nCategoryId;
		ItemId = nItemId;
		SortNo = nSortNo;
	}

	public int StoreId { get; private set; }
	public int CategoryId { get; private set; }
	public int ItemId { get; private set; }
	public int SortNo { get; private set; }
}
