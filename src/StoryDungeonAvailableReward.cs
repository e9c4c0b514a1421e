/// <summary>
/// One reward slot of a story dungeon at a given difficulty: the dungeon id, difficulty and reward
/// number pick out the item id. All values are fixed at construction.
/// </summary>
public class StoryDungeonAvailableReward
{
    public StoryDungeonAvailableReward(int nStoryDungeonId, int nDifficulty, int nRewardNo, int nItemId)
    {
        StoryDungeonId = nStoryDungeonId;
        Difficulty = nDifficulty;
        RewardNo = nRewardNo;
        ItemId = nItemId;
    }

    public int StoryDungeonId { get; private set; }
    public int Difficulty { get; private set; }
    public int RewardNo { get; private set; }
    public int ItemId { get; private set; }
}
