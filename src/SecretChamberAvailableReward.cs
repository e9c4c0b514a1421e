/// <summary>
/// A reward the secret chamber can give.
/// </summary>
public class SecretChamberAvailableReward
{
	public SecretChamberAvailableReward(int nRewardNo, int nItemId)
	{
		ItemId = nItemId;
	}

	public int ItemId { get; private set; }
}
