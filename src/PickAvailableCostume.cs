/// <summary>
/// A costume the costume gacha can give.
/// </summary>
public class PickAvailableCostume
{
	public PickAvailableCostume(int nStoreId, int nCategoryId, int nItemId, int nSortNo)
	{
		ItemId = nItemId;
		SortNo = nSortNo;
	}

	public int ItemId { get; private set; }
	public int SortNo { get; private set; }
}
