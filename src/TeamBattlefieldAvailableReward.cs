public class TeamBattlefieldAvailableReward
{
    public TeamBattlefieldAvailableReward(int nRewardNo, int nItemId)
    {
        RewardNo = nRewardNo;
        ItemId = nItemId;
    }

    public int RewardNo { get; private set; }
    public int ItemId { get; private set; }
}
