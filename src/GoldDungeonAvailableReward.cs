/// <summary>
/// One reward entry, keyed by gold dungeon id, tradition and reward number, that names an item id;
/// all four values are fixed at construction.
/// </summary>
public class GoldDungeonAvailableReward
{
    public int GoldDungeonId { get; private set; }
    public int Tradition { get; private set; }
    public int RewardNo { get; private set; }
    public int ItemId { get; private set; }

    public GoldDungeonAvailableReward(int nGoldDungeonId, int nTradition, int nRewardNo, int nItemId)
    {
        GoldDungeonId = nGoldDungeonId;
        Tradition = nTradition;
        RewardNo = nRewardNo;
        ItemId = nItemId;
    }
}
