/// <summary>
/// Holds the per-day reward list and optional start and end dates of an event; the dates stay null
/// until set.
/// </summary>
public class Day30DiaRewardEvent
{
	public Day30DiaRewardEvent()
	{
		this.StartDate = null;
		this.EndDate = null;
		this.Day30DiaRewardList = new System.Collections.Generic.List<Day30DiaReward>();
	}
	
	public System.DateTime? StartDate { get; set; }
	public System.DateTime? EndDate { get; set; }
	public System.Collections.Generic.List<Day30DiaReward> Day30DiaRewardList { get; private set; }

	/// <summary>
	/// Clears IsRewarded on every day while keeping the list and the dates; an empty list does
	/// nothing.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < this.Day30DiaRewardList.Count; i++)
			this.Day30DiaRewardList[i].IsRewarded = false;
	}
}
