/// <summary>
/// One reward tier of daily activity points: the points required, the gold, MagicPowder and
/// VIPPoint amounts, the items given, and the received reward number.
/// </summary>
public class DailyActiveReward
{
	public DailyActiveReward(int nRewardNo, int nActivePoint, int nOwnGold, int nMagicPowder, int nReceivedRewardNo, int nVIPPoint, string sDate)
	{
		this.RewardNo = nRewardNo;
		this.ActivePoint = nActivePoint;
		this.OwnGold = nOwnGold;
		this.MagicPowder = nMagicPowder;
		this.ReceivedRewardNo = nReceivedRewardNo;
		this.VIPPoint = nVIPPoint;
		this.Date = sDate;
		// Starts empty; item rewards are added to it after construction.
		this.DailyActiveRewardItemList = new System.Collections.Generic.List<DailyActiveRewardItem>();
	}
	
	public int RewardNo { get; private set; }
	public int ActivePoint { get; private set; }
	public int OwnGold { get; private set; }
	public int MagicPowder { get; private set; }
	/// <summary>
	/// Only this value and the item list's contents can change after construction.
	/// </summary>
	public int ReceivedRewardNo { get; set; }
    public string Date { get; private set; }
    public int VIPPoint { get; private set; }
    public System.Collections.Generic.List<DailyActiveRewardItem> DailyActiveRewardItemList { get; private set; }
}
