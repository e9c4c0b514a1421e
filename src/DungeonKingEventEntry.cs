/// <summary>
/// One entry of the dungeon king event: the clears it asks for and its reward.
/// </summary>
public class DungeonKingEventEntry
{
	public DungeonKingEventEntry(int nEntryId, int nRequiredClearCount, int nItemId, int nItemCount)
	{
		EntryId = nEntryId;
		RequiredClearCount = nRequiredClearCount;
		ItemId = nItemId;
		ItemCount = nItemCount;
	}

	public int EntryId { get; private set; }
	public int RequiredClearCount { get; private set; }
	public int ItemId { get; private set; }
	public int ItemCount { get; private set; }
	public bool IsRewarded { get; set; }
}
