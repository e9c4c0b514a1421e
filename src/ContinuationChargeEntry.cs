/// <summary>
/// Describes one consecutive-charge reward tier by its day count, with its rewards in a list and an
/// IsRewarded flag that starts false and has a public setter.
/// </summary>
public class ContinuationChargeEntry
{
	public ContinuationChargeEntry(int nEntryId, int nDayCount)
	{
		this.EntryId = nEntryId;
		this.DayCount = nDayCount;
		// Starts empty; rewards are added to this list after construction.
		this.ContinuationChargeEntryRewardList = new System.Collections.Generic.List<ContinuationChargeEntryReward>();
		this.IsRewarded = false;
	}
	
	public int EntryId { get; private set; }
	public int DayCount { get; private set; }
	public bool IsRewarded { get; set; }
	public System.Collections.Generic.List<ContinuationChargeEntryReward> ContinuationChargeEntryRewardList { get; private set; }
}
