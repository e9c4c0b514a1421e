/// <summary>
/// A reward a sky dungeon can give.
/// </summary>
public class SkyDungeonAvailableReward
{
	public SkyDungeonAvailableReward(int nDungeonId, int nRewardNo, int nItemId)
	{
		DungeonId = nDungeonId;
		RewardNo = nRewardNo;
		ItemId = nItemId;
	}

	public int DungeonId { get; private set; }
	public int RewardNo { get; private set; }
	public int ItemId { get; private set; }
}
