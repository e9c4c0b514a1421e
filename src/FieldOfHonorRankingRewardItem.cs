/// <summary>
/// An item of a field of honor ranking reward.
/// </summary>
public class FieldOfHonorRankingRewardItem
{
	public FieldOfHonorRankingRewardItem(int nMinRank, int nMaxRank, int nItemId, int nItemCount)
	{
		MinRank = nMinRank;
		MaxRank = nMaxRank;
		ItemId = nItemId;
		ItemCount = nItemCount;
	}

	public int MinRank { get; private set; }
	public int MaxRank { get; private set; }
	public int ItemId { get; private set; }
	public int ItemCount { get; private set; }
}
