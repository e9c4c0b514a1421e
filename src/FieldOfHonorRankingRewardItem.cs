/// <summary>
/// An item of a field of honor ranking reward.
/// </summary>
public class FieldOfHonorRankingRewardItem
{
	public FieldOfHonorRankingRewardItem(int nMinRank, int nMaxRank, int nItemId, int nItemCount)
	{
		ItemId = nItemId;
		ItemCount = nItemCount;
	}

	public int ItemId { get; private set; }
	public int ItemCount { get; private set; }
}
