/// <summary>
/// A product bought with gacha points, and how often the hero bought it.
/// </summary>
public class PickPointExchangeProduct
{
	/// <summary>
	/// ExchangedCount arrives as the hero's current count. The other stored values stay fixed after
	/// construction.
	/// </summary>
	public PickPointExchangeProduct(int nProductId, int nStoreId, int nCategoryId, int nDivision, int nPickPoint, int nType, int nGearId, int nItemId, int nItemCount, int nLimitCount, int nSortNo, int nExchangedCount)
	{
		ProductId = nProductId;
		Division = nDivision;
		PickPoint = nPickPoint;
		Type = nType;
		GearId = nGearId;
		ItemId = nItemId;
		ItemCount = nItemCount;
		LimitCount = nLimitCount;
		ExchangedCount = nExchangedCount;
	}

	public int ProductId { get; private set; }
	public int Division { get; private set; }
	public int PickPoint { get; private set; }
	public int Type { get; private set; }
	public int GearId { get; private set; }
	public int ItemId { get; private set; }
	public int ItemCount { get; private set; }
	public int LimitCount { get; private set; }
	public int ExchangedCount { get; private set; }

	/// <summary>
	/// Overwrites the count with the given value. The new value is not compared with LimitCount.
	/// </summary>
	public void SetExchangedCount(int nCount)
	{
		ExchangedCount = nCount;
	}

	/// <summary>
	/// Adds exactly one to the count on each call, without comparing it with LimitCount.
	/// </summary>
	public void UpdateExchangedCount()
	{
		ExchangedCount++;
	}
}
