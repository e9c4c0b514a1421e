/// <summary>
/// Immutable record that links a reward number and an item id to a Tradition value, all fixed at
/// construction.
/// </summary>
public class BossAnnihilationAvailableReward
{
    public BossAnnihilationAvailableReward(int nTradition, int nRewardNo, int nItemId)
    {
        Tradition = nTradition;
        RewardNo = nRewardNo;
        ItemId = nItemId;
    }

    public int Tradition { get; private set; }

    public int RewardNo { get; private set; }

    public int ItemId { get; private set; }
}
