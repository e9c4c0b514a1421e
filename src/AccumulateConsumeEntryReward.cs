/// <summary>
/// One reward row of a consume entry, tied to it by EntryId and numbered by RewardNo, granting
/// Count of the item ItemId.
/// </summary>
public class AccumulateConsumeEntryReward
{

    public int EntryId { get; private set; }               
    public int RewardNo { get; private set; }              
    public int ItemId { get; private set; }                
    public int Count { get; private set; }                 

    public AccumulateConsumeEntryReward(int nEntryId, int nRewardNo, int nItemId, int nCount)
    {
        EntryId = nEntryId;
        RewardNo = nRewardNo;
        ItemId = nItemId;
        Count = nCount;
    }
}
