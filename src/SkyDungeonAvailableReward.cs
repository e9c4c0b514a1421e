/// <summary>
/// A reward a sky dungeon can give.
/// </summary>
public class SkyDungeonAvailableReward
{
	public SkyDungeonAvailableReward(int nDungeonId, int nRewardNo, int nItemId)
	{
		ItemId = nItemId;
	}

	public int ItemId { get; private set; }
}
