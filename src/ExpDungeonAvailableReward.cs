/// <summary>
/// A reward the experience dungeon can give at a tradition.
/// </summary>
public class ExpDungeonAvailableReward
{
	public ExpDungeonAvailableReward(int nExpDungeonId, int nTradition, int nRewardNo, int nItemId)
	{
		Tradition = nTradition;
		ItemId = nItemId;
	}

	public int Tradition { get; private set; }
	public int ItemId { get; private set; }
}
