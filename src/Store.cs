/// <summary>
/// Holds a store's id, display name and name key, plus two lists that start empty. The list
/// properties have private setters, but callers can still add items to the list objects they
/// return.
/// </summary>
public class Store
{
    public Store(int nStoreId, string sName, string sNameKey)
    {
        StoreId = nStoreId;
        Name = sName;
        NameKey = sNameKey;
        // Name is replaced by the Config.instance.Dic entry for sNameKey, so the sName argument
        // does not survive and Config must be loaded before any store is built.
        Name = Config.instance.Dic[sNameKey];
        StoreCategoryList = new System.Collections.Generic.List<StoreCategory>();
        LimitedProductMasterList = new System.Collections.Generic.List<LimitedProductMaster>();
    }

    public int StoreId { get; private set; }
    public string Name { get; private set; }
    public string NameKey { get; private set; }
    public System.Collections.Generic.List<StoreCategory> StoreCategoryList { get; private set; }
    public System.Collections.Generic.List<LimitedProductMaster> LimitedProductMasterList { get; private set; }
}
