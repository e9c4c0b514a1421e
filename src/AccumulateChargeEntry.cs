/*
 * One threshold of a cumulative charge reward track: the ChargeDia amount, a claimed flag that
 * starts false, and a reward list that starts empty and is filled after construction.
 */
using System.Collections.Generic;


public class AccumulateChargeEntry
{
    public int EntryId { get; private set; }                            
    public int ChargeDia { get; private set; }                          
    public bool IsRewarded { get; set; }                                
    public List<AccumulateChargeEntryReward> AccumulateChargeEntryRewardList { get; private set; }


    public AccumulateChargeEntry(int nEntryId, int nChargeDia)
    {
        EntryId = nEntryId;
        ChargeDia = nChargeDia;
        AccumulateChargeEntryRewardList = new List<AccumulateChargeEntryReward>();
        IsRewarded = false;
    }
}
