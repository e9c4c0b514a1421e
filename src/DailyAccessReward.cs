/// <summary>
/// One daily access reward: the access time needed, the item and its count, and the received reward
/// number.
/// </summary>
public class DailyAccessReward
{
	public DailyAccessReward(int nRewardNo, int nAccessTime, int nItemId, int nCount, int nReceivedRewardNo, string sDate)
	{
		this.RewardNo = nRewardNo;
		this.AccessTime = nAccessTime;
		this.ItemId = nItemId;
		this.Count = nCount;
		this.ReceivedRewardNo = nReceivedRewardNo;
        this.Date = sDate;
	}
	
	public int RewardNo { get; private set; }
	public int AccessTime { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
	/// <summary>
	/// Has a public setter, so the received number can change after construction; the other values
	/// cannot.
	/// </summary>
	public int ReceivedRewardNo { get; set; }
    public string Date { get; private set; }
}
