/// <summary>
/// Groups limited products under one sale: its store, name, banner image, payment money type and
/// time window. The product list starts empty and is filled by other code through the returned
/// reference.
/// </summary>
public class LimitedProductMaster
{
    public LimitedProductMaster(int nMasterId, int nStoreId, string sName, string sBannerImage, int nPaymentMoneyType, string sStartTime, string sEndTime)
    {
        MasterId = nMasterId;
        StoreId = nStoreId;
        Name = sName;
        BannerImage = sBannerImage;
        PaymentMoneyType = nPaymentMoneyType;
        // The offset in the string is discarded by .DateTime, so the window keeps the written
        // clock times; a string not in this exact format throws FormatException.
        StartTime = System.DateTimeOffset.ParseExact(sStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        EndTime = System.DateTimeOffset.ParseExact(sEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        // Only the setter is private, so callers add LimitedProduct items to this list directly.
        LimitedProductList = new System.Collections.Generic.List<LimitedProduct>();
    }

    public int MasterId { get; private set; }
    public int StoreId { get; private set; }
    public string Name { get; private set; }
    public string BannerImage { get; private set; }
    public int PaymentMoneyType { get; private set; }
    public System.DateTime StartTime { get; private set; }
    public System.DateTime EndTime { get; private set; }
    public System.Collections.Generic.List<LimitedProduct> LimitedProductList { get; private set; }
}
