/*
 * Describes a boss-slayer event: its localized name and description, event and reward time windows
 * parsed from strings, the player's own ranking, and a list of ranking tiers. Reset clears the
 * ranking and every tier's rewarded flag.
 */
using System;
using System.Collections.Generic;

public class BossSlayerEvent
{
    public BossSlayerEvent(string sName, string sNameKey, string sDescription, string sDescriptionKey, string sStartTime, string sEndTime, string sRewardStartTime, string sRewardEndTime)
    {
        Name = sName;
        NameKey = sNameKey;
        // Name ends up as the Config dictionary entry for NameKey, replacing the sName stored just
        // above; Description below follows the same pattern.
        Name = Config.instance.Dic[NameKey];

        Description = sDescription;
        DescriptionKey = sDescriptionKey;
        Description = Config.instance.Dic[DescriptionKey];

        // All four times must match the exact pattern with a numeric offset, such as a string
        // ending in +09:00, or ParseExact throws. .DateTime then keeps the written clock time and
        // drops the offset instead of converting it.
        StartTime = System.DateTimeOffset.ParseExact(sStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        EndTime = System.DateTimeOffset.ParseExact(sEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;

        RewardStartTime = System.DateTimeOffset.ParseExact(sRewardStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        RewardEndTime = System.DateTimeOffset.ParseExact(sRewardEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;

        MyRanking = 0;

        BossSlayerEventRankingList = new List<BossSlayerEventRanking>();
    }

    public string Name { get; private set; }

    public string NameKey { get; private set; }

    public string Description { get; private set; }

    public string DescriptionKey { get; private set; }

    public DateTime StartTime { get; private set; }

    public DateTime EndTime { get; private set; }

    public DateTime RewardStartTime { get; private set; }

    public DateTime RewardEndTime { get; private set; }

    public int MyRanking { get; set; }

    public List<BossSlayerEventRanking> BossSlayerEventRankingList { get; private set; }

    /// <summary>
    /// Clears the player's ranking and each tier's IsRewarded flag, but keeps the tiers themselves
    /// and their reward lists.
    /// </summary>
    public void Reset()
    {
        MyRanking = 0;
        for(int i=0; i<BossSlayerEventRankingList.Count; ++i)
        {
            BossSlayerEventRankingList[i].IsRewarded = false;
        }
    }
}
