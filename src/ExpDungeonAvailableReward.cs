/// <summary>
/// A reward the experience dungeon can give at a tradition.
/// </summary>
public class ExpDungeonAvailableReward
{
	public ExpDungeonAvailableReward(int nExpDungeonId, int nTradition, int nRewardNo, int nItemId)
	{
		ExpDungeonId = nExpDungeonId;
		Tradition = nTradition;
		RewardNo = nRewardNo;
		ItemId = nItemId;
	}

	public int ExpDungeonId { get; private set; }
	public int Tradition { get; private set; }
	public int RewardNo { get; private set; }
	public int ItemId { get; private set; }
}
