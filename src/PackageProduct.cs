using System.Collections.Generic;

/// <summary>
/// A package product of the store and what it holds.
/// </summary>
public class PackageProduct
{
	public PackageProduct(int nProductId, int nBuyCount, int nBuyLimitCount, string sImageName, string sInAppProductId, string sInAppProductKey, string sPriceString)
	{
		ProductId = nProductId;
		BuyCount = nBuyCount;
		BuyLimitCount = nBuyLimitCount;
		ImageName = sImageName;
		InAppProductId = int.Parse(sInAppProductId);
		PriceString = sPriceString;
		PackageProductItemList = new List<PackageProductItem>();
	}

	public int ProductId { get; private set; }
	public int BuyCount { get; set; }
	public int BuyLimitCount { get; private set; }
	public string ImageName { get; private set; }
	public int InAppProductId { get; private set; }
	public string PriceString { get; private set; }
	public List<PackageProductItem> PackageProductItemList { get; private set; }

	/// <summary>
	/// Whether it may still be bought.
	/// </summary>
	public bool Buyable { get { return BuyLimitCount <= 0 || BuyCount < BuyLimitCount; } }
}
