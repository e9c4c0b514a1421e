/// <summary>
/// Immutable record of one reward line for an event entry: the item and its count, numbered by
/// RewardNo within the entry EntryId.
/// </summary>
public class LevelUpMasterEventEntryReward
{
	public LevelUpMasterEventEntryReward(int nEntryId, int nRewardNo, int nItemId, int nCount)
	{
		EntryId = nEntryId;
		RewardNo = nRewardNo;
		ItemId = nItemId;
		Count = nCount;
	}

	public int EntryId { get; private set; }
	public int RewardNo { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
}
