/*
 * One ranking tier of a slayer event: its rank, its minimum kill count, a reward list and a
 * rewarded flag that starts false.
 */
using System.Collections.Generic;

public class BossSlayerEventRanking
{
    public BossSlayerEventRanking(int nRanking, int nMinKillCount)
    {
        Ranking = nRanking;
        MinKillCount = nMinKillCount;

        BossSlayerEventRankingRewardList = new List<BossSlayerEventRankingReward>();
        IsRewarded = false;
    }

    public int Ranking { get; private set; }

    public int MinKillCount { get; private set; }

    /// <summary>
    /// Publicly settable; BossSlayerEvent.Reset sets it back to false for every tier.
    /// </summary>
    public bool IsRewarded { get; set; }

    public List<BossSlayerEventRankingReward> BossSlayerEventRankingRewardList { get; private set; }
}
