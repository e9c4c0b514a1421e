/// <summary>
/// One reward entry tying a dungeon id and reward number to an item id, fixed at construction.
/// </summary>
public class GuildDungeonAvailableReward
{
    public int DungeonId { get; private set; }
    public int RewardNo { get; private set; }
    public int ItemId { get; private set; }

    public GuildDungeonAvailableReward(int nDungeonId, int nRewardNo, int nItemId)
    {
        DungeonId = nDungeonId;
        RewardNo = nRewardNo;
        ItemId = nItemId;
    }
}
