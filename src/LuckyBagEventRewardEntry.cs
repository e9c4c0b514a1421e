/// <summary>
/// One exchange reward of a lucky bag event: what it costs in bags, what it gives, how often it can
/// be exchanged, and how often it has been.
/// </summary>
public class LuckyBagEventRewardEntry
{
    public LuckyBagEventRewardEntry(int nEntryId, int nRequiredLuckyBagCount, int nType, int nItemId, int nItemCount, int nExchangeableCount, int nSortNo)
    {
        EntryId = nEntryId;
        RequiredLuckyBagCount = nRequiredLuckyBagCount;
        Type = nType;
        ItemId = nItemId;
        ItemCount = nItemCount;
        ExchangeableCount = nExchangeableCount;
        SortNo = nSortNo;
        // RewardCount starts at 0 and is the only value other code can change; ExchangeableCount
        // is the fixed limit it is compared against elsewhere.
        RewardCount = 0;
    }

    public int EntryId { get; private set; }
    public int RequiredLuckyBagCount { get; private set; }
    public int Type { get; private set; }
    public int ItemId { get; private set; }
    public int ItemCount { get; private set; }
    public int ExchangeableCount { get; private set; }
    public int RewardCount { get; set; }
    public int SortNo { get; private set; }
}
