/// <summary>
/// Immutable item line of a level reward: reward number, item id and count, set by the constructor.
/// </summary>
public class HeroLevelRewardItem
{
	#region Properties

	public int RewardNo { get; private set; }

	public int ItemId { get; private set; }

	public int Count { get; private set; }

	#endregion

	#region Constructors

	public HeroLevelRewardItem(int nRewardNo, int nItemId, int nCount)
	{
		RewardNo = nRewardNo;
		ItemId = nItemId;
		Count = nCount;
	}

	#endregion
}
