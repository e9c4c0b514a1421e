/*
 * One product in the magic powder exchange store, with its category, price, reward and limit. Only
 * ExchangedCount changes after construction: it can be stepped by one after an exchange or
 * overwritten with a known total.
 */
using System;

public class MagicPowderExchangeProduct
{
    public MagicPowderExchangeProduct(int nProductId, int nStoreId, int nCategoryId, int nDivision, int nPrice, int nType, int nGearId, int nItemId, int nItemCount, int nLimitCount, int nSortNo, int nExchangedCount)
    {
        ProductId = nProductId;
        StoreId = nStoreId;
        CategoryId = nCategoryId;
        Division = nDivision;
        Price = nPrice;
        Type = nType;
        GearId = nGearId;
        ItemId = nItemId;
        ItemCount = nItemCount;
        LimitCount = nLimitCount;
        SortNo = nSortNo;
	    ExchangedCount = nExchangedCount;
	}

    public int ProductId { get; private set; }
    public int StoreId { get; private set; }
    public int CategoryId { get; private set; }
    public int Division { get; private set; }
    public int Price { get; private set; }
    public int Type { get; private set; }
    public int GearId { get; private set; }
    public int ItemId { get; private set; }
    public int ItemCount { get; private set; }
    public int LimitCount { get; private set; }
    public int SortNo { get; private set; }
    public int ExchangedCount { get; private set; }

    /// <summary>
    /// Adds one exchange; nothing here compares the result with LimitCount.
    /// </summary>
    public void UpdateExchangedCount()
    {
        ExchangedCount++;
    }

    /// <summary>
    /// Overwrites the count outright, replacing any increments made so far.
    /// </summary>
    public void SetExchangedCount(int nCount)
    {
        ExchangedCount = nCount;
    }
}
