/// <summary>
/// Immutable reward line for a ranking tier: reward number, item id and item count, tagged with the
/// ranking it belongs to.
/// </summary>
public class BossSlayerEventRankingReward 
{
    public BossSlayerEventRankingReward(int nRanking, int nRewardNo, int nItemId, int nCount)
    {
        Ranking = nRanking;
        RewardNo = nRewardNo;
        ItemId = nItemId;
        Count = nCount;
    }
   

    public int Ranking { get; private set; }

    public int RewardNo { get; private set; }

    public int ItemId { get; private set; }

    public int Count { get; private set; }
}
