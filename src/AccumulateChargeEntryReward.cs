/// <summary>
/// One reward row of a charge entry, linked to it by EntryId and numbered by RewardNo, granting
/// Count of the item ItemId.
/// </summary>
public class AccumulateChargeEntryReward
{
    public int EntryId { get; private set; }
    public int RewardNo { get; private set; }
    public int ItemId { get; private set; }
    public int Count { get; private set; }

    public AccumulateChargeEntryReward(int nEntryId, int nRewardNo, int nItemId, int nCount)
    {
        EntryId = nEntryId;
        RewardNo = nRewardNo;
        ItemId = nItemId;
        Count = nCount;
    }
}
