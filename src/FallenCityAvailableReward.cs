/// <summary>
/// A reward the fallen city can give.
/// </summary>
public class FallenCityAvailableReward
{
	public FallenCityAvailableReward(int nRewardNo, int nItemId)
	{
		ItemId = nItemId;
	}

	public int ItemId { get; private set; }
}
