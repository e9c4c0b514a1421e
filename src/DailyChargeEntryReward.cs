/// <summary>
/// One reward line of a daily charge tier: entry id, reward number, item id and count.
/// </summary>
public class DailyChargeEntryReward
{
	public DailyChargeEntryReward(int nEntryId, int nRewardNo, int nItemId, int nCount)
	{
		this.EntryId = nEntryId;
		this.RewardNo = nRewardNo;
		this.ItemId = nItemId;
		this.Count = nCount;
	}
	
	public int EntryId { get; private set; }
	public int RewardNo { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
}
