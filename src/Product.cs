using System;

/// <summary>
/// A product of a store category.
/// </summary>
public class Product
{
	public Product(int nProductId, int nStoreId, int nCategoryId, int nItemId, bool bIsItemOwned, long lnOriginalPrice, long lnPrice, int nDiscountRate, int nSortNo, DateTime dtStartTime, DateTime dtEndTime, int nTagType)
	{
		ProductId = nProductId;
		StoreId = nStoreId;
		CategoryId = nCategoryId;
		ItemId = nItemId;
		IsItemOwned = bIsItemOwned;
		OriginalPrice = lnOriginalPrice;
		Price = lnPrice;
		DiscountRate = nDiscountRate;
		SortNo = nSortNo;
		StartTime = dtStartTime;
		EndTime = dtEndTime;
		TagType = nTagType;
	}

	public int ProductId { get; private set; }
	public int StoreId { get; private set; }
	public int CategoryId { get; private set; }
	public int ItemId { get; private set; }
	public bool IsItemOwned { get; set; }
	public long OriginalPrice { get; private set; }
	public long Price { get; private set; }
	public int DiscountRate { get; private set; }
	public int SortNo { get; private set; }
	public DateTime StartTime { get; private set; }
	public DateTime EndTime { get; private set; }
	public int TagType { get; private set; }
}
