using System.Collections.Generic;

/// <summary>
/// The reward of a field of honor ranking bracket.
/// </summary>
public class FieldOfHonorRankingReward
{
	public FieldOfHonorRankingReward(int nMinRank, int nMaxRank, int nExp)
	{
		MinRank = nMinRank;
		MaxRank = nMaxRank;
		Exp = nExp;
		FieldOfHonorRankingRewardItemList = new List<FieldOfHonorRankingRewardItem>();
	}

	public int MinRank { get; private set; }
	public int MaxRank { get; private set; }
	public int Exp { get; private set; }
	public List<FieldOfHonorRankingRewardItem> FieldOfHonorRankingRewardItemList { get; private set; }
}
