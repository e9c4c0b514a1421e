/// <summary>
/// One reward line of a consecutive-charge tier: the entry it belongs to, its reward number, and
/// which item and how many.
/// </summary>
public class ContinuationChargeEntryReward
{
	public ContinuationChargeEntryReward(int nEntryId, int nRewardNo, int nItemId, int nCount)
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
