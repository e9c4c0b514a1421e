/// <summary>
/// One item and its count given by a daily activity reward tier.
/// </summary>
public class DailyActiveRewardItem
{
	public DailyActiveRewardItem(int nRewardNo, int nItemId, int nCount)
	{
		this.RewardNo = nRewardNo;
		this.ItemId = nItemId;
		this.Count = nCount;
	}
	
	public int RewardNo { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
}
