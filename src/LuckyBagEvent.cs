/// <summary>
/// Mutable settings of a lucky bag event: time window, buff duration, bag item, image and reward
/// end time, plus its reward entries.
/// </summary>
public class LuckyBagEvent
{
    public LuckyBagEvent()
    {
        // Only the list is created here; all other properties keep their defaults until set.
        LuckyBagEventRewardEntryList = new System.Collections.Generic.List<LuckyBagEventRewardEntry>();
    }

    public System.DateTime StartTime { get; set; }
    public System.DateTime EndTime { get; set; }
    public int BuffDuration { get; set; }
    public int LuckyBagItemId { get; set; }
    public int EventId { get; set; }
    public string ImageFileName { get; set; }
    public System.DateTime RewardEndTime { get; set; }

    public System.Collections.Generic.List<LuckyBagEventRewardEntry> LuckyBagEventRewardEntryList { get; set; }
}
