/// <summary>
/// One item and its count within a daily quest round reward item group.
/// </summary>
public class DailyQuestRoundRewardItem
{
	public DailyQuestRoundRewardItem(int nRewardItemGroupId, int nItemId, int nCount)
	{
		this.RewardItemGroupId = nRewardItemGroupId;
		this.ItemId = nItemId;
		this.Count = nCount;
	}
	
	public int RewardItemGroupId { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
}
