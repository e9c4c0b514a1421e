/*
 * Applies the product list returned by the store to the app's configured in-app products. For each
 * entry in "products", it finds the configured product with the same key, stores the raw JSON
 * entry as that product's SkuDetails, and copies the price string into the product's Apple-store
 * price entries.
 */
using LitJson;
using System;
using System.Linq;

public class StoreKitGetProductsNAResponse : NativeApiResponse
{
    public const int kResult_Cancled = 101;

    public StoreKitGetProductsNAResponse() { }

    //===========================================================

    protected override void HandleBody() 
    {
        base.HandleBody();

        JsonData jaProuct = LitJsonUtil.GetArrayProperty(m_joContent, "products");

        foreach (JsonData jdProdcut in jaProuct.Cast<JsonData>())
        {
            string sInAppProductKey = LitJsonUtil.GetStringProperty(jdProdcut, "productId");
            string sPrice = LitJsonUtil.GetStringProperty(jdProdcut, "price");

            // Matches config entries by comparing InAppProductKey with the entry's "productId".
            InAppProduct inAppProduct = Config.instance.InAppProductList.Find(id => id.InAppProductKey == sInAppProductKey);
            inAppProduct.SkuDetails = jdProdcut;
            
            int nStoreType = (int)InAppBillingManager.StoreType.eAPPLE;

            // Every price entry whose StoreType equals eAPPLE gets the new price, not just the
            // first one. Example: a product with one Apple entry and one entry for another store
            // has only the Apple PriceString replaced.
            foreach(int nIndex in Enumerable.Range(0, inAppProduct.InAppProductPriceList.Count))
            {
                if (inAppProduct.InAppProductPriceList[nIndex].StoreType == nStoreType)
                {
                    inAppProduct.InAppProductPriceList[nIndex].PriceString = sPrice;
                }
            }
        }
    }
}
