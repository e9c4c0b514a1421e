/// <summary>
/// A reward of a VIP level: an item or a pet.
/// </summary>
public class VipLevelReward
{
	public VipLevelReward(int nVipLevel, int nRewardNo, int nType, int nItemId, int nCount, int nPetId, int nPetInstanceId)
	{
		Type = nType;
		ItemId = nItemId;
		Count = nCount;
		PetId = nPetId;
		PetInstanceId = nPetInstanceId;
	}

	public int Type { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
	public int PetId { get; private set; }
	public int PetInstanceId { get; private set; }
}
