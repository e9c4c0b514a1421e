/*
 * Holds one store product's id, item, price and sale window as read from the server; only
 * IsItemOwned has a public setter, so ownership can change after construction while every other
 * value stays fixed.
 */
using System;

/// <summary>
/// A product of a store category.
/// </summary>
public class Product
{
	public Product(int nProductId, int nStoreId, int nCategoryId, int nItemId, bool bIsItemOwned, long lnOriginalPrice, long lnPrice, int nDiscountRate, int nSortNo, DateTime dtStartTime, DateTime dtEndTime, int nTagType)
	{
		ProductId = nProductId;
		ItemId = nItemId;
		IsItemOwned = bIsItemOwned;
		Price = lnPrice;
		StartTime = dtStartTime;
		EndTime = dtEndTime;
	}

	public int ProductId { get; private set; }
	public int ItemId { get; private set; }
	public bool IsItemOwned { get; set; }
	public long Price { get; private set; }
	public DateTime StartTime { get; private set; }
	public DateTime EndTime { get; private set; }
}
