/// <summary>
/// Asks the store, through the native layer, for the prices of the given products.
/// </summary>
public class StoreKitGetProductsNACommand : NativeApiCommand
{
    private string[] m_products;

    public StoreKitGetProductsNACommand()
        : base("StoreKitGetProducts")
    {
    }

    public string[] Products
    {
        get { return m_products; }
        set { m_products = value; }
    }

    protected override NativeApiResponse CreateResponse()
    {
        return new StoreKitGetProductsNAResponse();
    }

    /// <summary>
    /// The unused slots at the end of Products are left out.
    /// </summary>
    protected override LitJson.JsonData MakeRequestContent()
    {
        LitJson.JsonData joContent = base.MakeRequestContent();
        LitJson.JsonData jaProducts = new LitJson.JsonData();
        jaProducts.SetJsonType(LitJson.JsonType.Array);
        foreach (string sProduct in m_products)
        {
            if (sProduct != null)
            {
                jaProducts.Add(sProduct);
            }
        }
        joContent["products"] = jaProducts;

        return joContent;
    }
}
