/// <summary>
/// Immutable pairing of a reward number with an item id, fixed by the constructor.
/// </summary>
public class JobBattlefieldAvailableReward
{
    #region Properties

    public int RewardNo { get; private set; }

    public int ItemId { get; private set; }

    #endregion

    #region Constructors

    public JobBattlefieldAvailableReward(int nRewardNo, int nItemId)
    {
        RewardNo = nRewardNo;
        ItemId = nItemId;
    }

    #endregion
}
