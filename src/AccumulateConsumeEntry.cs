/*
 * Mirrors the charge entry for accumulated spending: the ConsumeDia threshold, a claimed flag that
 * starts false, and a reward list that starts empty and is filled after construction.
 */
using System.Collections.Generic;

public class AccumulateConsumeEntry
{
    public int EntryId { get; private set; }                            
    public int ConsumeDia { get; private set; }                          
    public bool IsRewarded { get; set; }                                
    public List<AccumulateConsumeEntryReward> AccumulateConsumeEntryRewardList { get; private set; }


    public AccumulateConsumeEntry(int nEntryId, int nConsumeDia)
    {
        EntryId = nEntryId;
        ConsumeDia = nConsumeDia;
        IsRewarded = false;
        AccumulateConsumeEntryRewardList = new List<AccumulateConsumeEntryReward>();
    }
}
