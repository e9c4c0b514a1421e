/// <summary>
/// A reward the secret chamber can give.
/// </summary>
public class SecretChamberAvailableReward
{
	public SecretChamberAvailableReward(int nRewardNo, int nItemId)
	{
		RewardNo = nRewardNo;
		ItemId = nItemId;
	}

	public int RewardNo { get; private set; }
	public int ItemId { get; private set; }
}
