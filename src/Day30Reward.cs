/// <summary>
/// Rewards for one day of a 30-day event: a fixed item and count, another item and count, and an
/// IsRewarded flag that starts false and can be set.
/// </summary>
public class Day30Reward
{
	public Day30Reward(int nDay, int nFixedItemId, int nFixedItemCount, int nItemId, int nItemCount)
	{
		this.Day = nDay;
		this.FixedItemId = nFixedItemId;
		this.FixedItemCount = nFixedItemCount;
		this.ItemId = nItemId;
		this.ItemCount = nItemCount;
		this.IsRewarded = false;
	}
	
	public int Day { get; private set; }
	public int FixedItemId { get; private set; }
	public int FixedItemCount { get; private set; }
	public int ItemId { get; private set; }
	public int ItemCount { get; private set; }
	public bool IsRewarded { get; set; }
}
