/// <summary>
/// A reward of the first charge event: an item or a pet.
/// </summary>
public class FirstChargeEventReward
{
	public FirstChargeEventReward(int nRewardNo, int nType, int nItemId, int nItemCount, int nPetId, int nPetInstanceId)
	{
		RewardNo = nRewardNo;
		Type = nType;
		ItemId = nItemId;
		ItemCount = nItemCount;
		PetId = nPetId;
		PetInstanceId = nPetInstanceId;
	}

	public int RewardNo { get; private set; }
	public int Type { get; private set; }
	public int ItemId { get; private set; }
	public int ItemCount { get; private set; }
	public int PetId { get; private set; }
	public int PetInstanceId { get; private set; }
}
