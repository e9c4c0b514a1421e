/// <summary>
/// One product in a limited-sale list, with its price, discount, sort order, stock and purchase
/// counts. The stock and Count are the only values that change after construction, through the
/// three methods below.
/// </summary>
public class LimitedProduct
{
    public LimitedProduct(int nProductId, int nMasterId, int nItemId, int nItemCount, bool bIsItemOwned, int nTotalCount, int nLimitCount, int nOriginalPrice, int nPrice, int nDiscountRate, int nSortNo, int nRemainCount, int nCount)
    {
        ProductId = nProductId;
        MasterId = nMasterId;
        ItemId = nItemId;
        ItemCount = nItemCount;
        IsItemOwned = bIsItemOwned;
        TotalCount = nTotalCount;
        LimitCount = nLimitCount;
        OriginalPrice = nOriginalPrice;
        Price = nPrice;
        DiscountRate = nDiscountRate;
        SortNo = nSortNo;
        RemainCount = nRemainCount;
	    Count = nCount;
	}

	public int ProductId { get; private set; }
	public int MasterId { get; private set; }
	public int ItemId { get; private set; }
	public int ItemCount { get; private set; }
	public bool IsItemOwned { get; private set; }
	public int TotalCount { get; private set; }
	public int LimitCount { get; private set; }
	public int OriginalPrice { get; private set; }
	public int Price { get; private set; }
	public int DiscountRate { get; private set; }
	public int SortNo { get; private set; }
	public int RemainCount { get; private set; }
	public int Count { get; private set; }

	/// <summary>
	/// Adds one to Count, e.g. after a single purchase; it does not touch RemainCount.
	/// </summary>
	public void UpdateCount()
	{
		Count++;
	}
    /// <summary>
    /// Overwrites Count outright, for use when an authoritative total is known.
    /// </summary>
    public void SetCount(int count)
    {
        Count = count;
    }

    /// <summary>
    /// Takes the number already used, not the number left: TotalCount 100 and count 30 give
    /// RemainCount 70; nothing clamps, so count above TotalCount yields a negative value.
    /// </summary>
    public void SetRemainCount(int count)
    {
        RemainCount = TotalCount - count;
    }
}
