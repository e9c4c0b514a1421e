/// <summary>
/// Optional event dates, null until set, and the per-day rewards in a list that starts empty.
/// </summary>
public class Day30RewardEvent
{
	public Day30RewardEvent()
	{
		this.StartDate = null;
		this.EndDate = null;
		this.Day30RewardList = new System.Collections.Generic.List<Day30Reward>();
	}
	
	public System.DateTime? StartDate { get; set; }
	public System.DateTime? EndDate { get; set; }
	public System.Collections.Generic.List<Day30Reward> Day30RewardList { get; private set; }
	
	/// <summary>
	/// Marks every day's reward as not given again; the dates and the list stay as they are.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < this.Day30RewardList.Count; i++)
			this.Day30RewardList[i].IsRewarded = false;
	}
}
