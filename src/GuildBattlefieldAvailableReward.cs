/// <summary>
/// Read-only pairing of a reward number with an item id, set once by the constructor.
/// </summary>
public class GuildBattlefieldAvailableReward
{
    public int RewardNo { get; private set; }
    public int ItemId { get; private set; }

    public GuildBattlefieldAvailableReward(int nRewardNo, int nItemId)
    {
        RewardNo = nRewardNo;
        ItemId = nItemId;
    }
}
