/// <summary>
/// A reward the fallen city can give.
/// </summary>
public class FallenCityAvailableReward
{
	public FallenCityAvailableReward(int nRewardNo, int nItemId)
	{
		RewardNo = nRewardNo;
		ItemId = nItemId;
	}

	public int RewardNo { get; private set; }
	public int ItemId { get; private set; }
}
