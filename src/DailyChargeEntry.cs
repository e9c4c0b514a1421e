/// <summary>
/// A daily charge reward tier set by its ChargeDia amount, with its rewards in a list that starts
/// empty and an IsRewarded flag that starts false.
/// </summary>
public class DailyChargeEntry
{
	public DailyChargeEntry(int nEntryId, int nChargeDia)
	{
		this.EntryId = nEntryId;
		this.ChargeDia = nChargeDia;
		this.DailyChargeEntryRewardList = new System.Collections.Generic.List<DailyChargeEntryReward>();
		this.IsRewarded = false;
	}
	
	public int EntryId { get; private set; }
	public int ChargeDia { get; private set; }
	public bool IsRewarded { get; set; }
	public System.Collections.Generic.List<DailyChargeEntryReward> DailyChargeEntryRewardList { get; private set; }
}
