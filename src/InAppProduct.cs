/*
 * Holds one in-app product's id, store key, price text, diamond amount and first-purchase offer,
 * together with per-store price entries and raw store SKU data held as LitJson data.
 */
using System.Collections.Generic;
using LitJson;

public class InAppProduct
{
	#region Properties

    public int InAppProductId { get; private set; }

    public string InAppProductKey { get; private set; }

	public string Price { get; private set; }

	public int UnOwnDia { get; private set; }

    public bool IsAvailableFirstPurchase { get; private set; }

    public int FirstPurchaseOwnDia { get; private set; }

    public int FirstPurchaseDiscountRate { get; private set; }

	/// <summary>
	/// Has a public setter and stays null from the constructor until a caller stores the store's
	/// SKU JSON.
	/// </summary>
	public JsonData SkuDetails { get; set; }


	/// <summary>
	/// Starts empty and is filled by callers after construction.
	/// </summary>
	public List<InAppProductPrice> InAppProductPriceList { get; private set; }

	#endregion

	#region Constructors

    public InAppProduct(int nInAppProductId, string sInAppProductKey, string sPrice, int nUnOwnDia, bool bIsAvailableFirstPurchase, int nFirstPurchaseOwnDia, int nFirstPurchaseDiscountRate)
	{
		InAppProductId = nInAppProductId;
        InAppProductKey = sInAppProductKey;
		Price = sPrice;
		UnOwnDia = nUnOwnDia;
		IsAvailableFirstPurchase = bIsAvailableFirstPurchase;
		FirstPurchaseOwnDia = nFirstPurchaseOwnDia;
		FirstPurchaseDiscountRate = nFirstPurchaseDiscountRate;
		InAppProductPriceList = new List<InAppProductPrice>();
		SkuDetails = null;
	}
	#endregion
}
