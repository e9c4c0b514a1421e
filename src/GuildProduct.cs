/// <summary>
/// Describes one guild shop product: the guild level it needs, its daily change limit, its guild
/// point cost, the item and count it gives, and its sort position. BuyCount is the only value that
/// can change after construction, and both constructors start it at zero. The two-argument
/// constructor is for products that are only an id and a count, such as guild points, and zeroes
/// every other field.
/// </summary>
public class GuildProduct
{
    public GuildProduct(int nProductId, int nRequiredGuildLevel, int nDailyChangeLimit, int nGuildPoint,
        int nItemId, int nCount, int nSortNo)
    {
        ProductId           = nProductId;
        RequiredGuildLevel  = nRequiredGuildLevel;
        DailyChangeLimit    = nDailyChangeLimit;
        GuildPoint          = nGuildPoint;
        ItemId              = nItemId;
        Count               = nCount;
        SortNo              = nSortNo;
        // BuyCount is not part of the product data; callers raise it later.
        BuyCount            = 0;
    }

    /// <summary>
    /// Use when need no item id count pair item (ex Guild point)
    /// </summary>
    public GuildProduct(int nProductId, int nCount)
    {
        ProductId = nProductId;
        Count     = nCount;

        // These fields are zero because the product has no level requirement, limit, cost, item or
        // sort position.
        RequiredGuildLevel = 0;
        DailyChangeLimit = 0;
        GuildPoint = 0;
        ItemId = 0;
        SortNo = 0;
        BuyCount = 0;
    }

    public int ProductId            { get; private set; }
    public int RequiredGuildLevel   { get; private set; }
    public int DailyChangeLimit     { get; private set; }
    public int GuildPoint           { get; private set; }
    public int ItemId               { get; private set; }
    public int Count                { get; private set; }
    public int SortNo               { get; private set; }
    public int BuyCount             { get; set; }
}
