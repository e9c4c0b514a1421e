/// <summary>
/// Maps a Tradition value and a reward number to an item id, all fixed at construction.
/// </summary>
public class TradeShipAvailableReward
{
    public TradeShipAvailableReward(int nTradition, int nRewardNo, int nItemId)
    {
        Tradition = nTradition;
        RewardNo = nRewardNo;
        ItemId = nItemId;
    }

    public int Tradition { get; private set; }
    public int RewardNo { get; private set; }
    public int ItemId { get; private set; }
}
