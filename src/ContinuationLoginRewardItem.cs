/// <summary>
/// One login-streak reward row: login count, reward number, item and count, plus the received
/// reward number and a date string kept as given.
/// </summary>
public class ContinuationLoginRewardItem
{
	public ContinuationLoginRewardItem(int nLoginCount, int nRewardNo, int nItemId, int nCount, int nReceivedRewardNo, string sDate)
	{
		this.LoginCount = nLoginCount;
		this.RewardNo = nRewardNo;
		this.ItemId = nItemId;
		this.Count = nCount;
		this.ReceivedRewardNo = nReceivedRewardNo;
		this.Date = sDate;
	}
	
	public int LoginCount { get; private set; }
	public int RewardNo { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
	public int ReceivedRewardNo { get; private set; }
	public string Date { get; private set; }
	
	/// <summary>
	/// Overwrites ReceivedRewardNo with nNum; this is the only way to change it after construction.
	/// </summary>
	public void UpdateReceivedRewardNo(int nNum)
	{
		this.ReceivedRewardNo = nNum;
	}
}
