/// <summary>
/// Describes one category inside a store: its ids, localized name, text keys, payment money type
/// and sort number. The product and equipment-product lists start empty, and callers fill them
/// through the getters.
/// </summary>
public class StoreCategory
{
    public StoreCategory(int nStoreId, int nCategoryId, string sName, string sNameKey, string sDescKey, string sContentsKey, int nPaymentMoneyType, int nSortNo)
    {
        StoreId = nStoreId;
        CategoryId = nCategoryId;
        NameKey = sNameKey;
        // The name comes only from Config.instance.Dic by key; the sName parameter is never
        // stored, and the dictionary must already hold sNameKey.
        Name = Config.instance.Dic[sNameKey];
        // The description and contents are kept as keys only and are not resolved to text here.
        DescriptionKey = sDescKey;
        ContentsKey = sContentsKey;
        PaymentMoneyType = nPaymentMoneyType;
        SortNo = nSortNo;
        ProductList = new System.Collections.Generic.List<Product>();
        EquipmentProductList = new System.Collections.Generic.List<EquipmentProduct>();
    }

    public int StoreId { get; private set; }
    public int CategoryId { get; private set; }
    public string Name { get; private set; }
    public string NameKey { get; private set; }
    public string DescriptionKey { get; private set; }
    public string ContentsKey { get; private set; }
    public int PaymentMoneyType { get; private set; }
    public int SortNo { get; private set; }
    public System.Collections.Generic.List<Product> ProductList { get; private set; }
    public System.Collections.Generic.List<EquipmentProduct> EquipmentProductList { get; private set; }
}
