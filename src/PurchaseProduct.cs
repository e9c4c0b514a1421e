/*
 * Wraps a dia product sold through an in-app product: it stores the row's values, resolves the
 * display name from Config.instance.Dic and seeds BuyCount from
 * Config.instance.PurchaseProductBuyCountList. InAppProduct and PriceString search
 * Config.instance.InAppProductList on every read, so they follow that list as it stands when read,
 * not as it was when the product was built.
 */
using System;

/// <summary>
/// A dia product of the store, bought through an in-app product.
/// </summary>
public class PurchaseProduct
{

	/// <summary>
	/// Values of Type.
	/// </summary>
	public static class PurchaseProductType
	{
		public const int Permanent = 2;
		public const int VideoAD = 6;
	}

	public PurchaseProduct(int nProductId, string sInAppProductId, string sName, string sNameKey, int nAddOwnDia, int nAddUnOwnDia, int nDiscountRate,
		int nEventLimitCount, int nTagType, int nSortNo, DateTime startTime, DateTime endTime, int nType, string sImgFileName)
	{
		ProductId = nProductId;
		// int.Parse throws if sInAppProductId is null, not a number or beyond int's range, so the
		// whole constructor fails on such input.
		InAppProductId = int.Parse(sInAppProductId);
		Name = Config.instance.Dic[sNameKey];
		NameKey = sNameKey;
		AddOwnDia = nAddOwnDia;
		AddUnOwnDia = nAddUnOwnDia;
		DiscountRate = nDiscountRate;
		TagType = nTagType;
		SortNo = nSortNo;
		StartTime = startTime;
		EndTime = endTime;
		Type = nType;
		ImgFileName = sImgFileName;

		// BuyCount is read once here; when no entry has this ProductId, Find yields null and the
		// count starts at 0, and later changes go through the public setter.
		PurchaseProductBuyCount buyCount = Config.instance.PurchaseProductBuyCountList.Find(a => a.ProductId == nProductId);
		BuyCount = buyCount == null ? 0 : buyCount.Count;
	}

	public int ProductId { get; private set; }
	public int InAppProductId { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public int AddOwnDia { get; private set; }
	public int AddUnOwnDia { get; private set; }
	public int DiscountRate { get; private set; }
	public int TagType { get; private set; }
	public int SortNo { get; private set; }
	public DateTime StartTime { get; private set; }
	public DateTime EndTime { get; private set; }
	public int Type { get; private set; }
	public string ImgFileName { get; private set; }
	public int BuyCount { get; set; }

	public InAppProduct InAppProduct { get { return Config.instance.InAppProductList.Find(a => a.InAppProductId == InAppProductId); } }

	/// <summary>
	/// The price the store of this platform shows, else the product's own.
	/// </summary>
	public string PriceString
	{
		get
		{
			InAppProduct inAppProduct = InAppProduct;
			if (inAppProduct == null)
				return string.Empty;

			// With PlatformID cast to int, say 1, the entry whose StoreType is 1 supplies the
			// text; if no entry matches, inAppProduct.Price is returned instead.
			InAppProductPrice price = inAppProduct.InAppProductPriceList.Find(a => a.StoreType == (int)Config.instance.PlatformID);
			return price == null ? inAppProduct.Price : price.PriceString;
		}
	}
}
