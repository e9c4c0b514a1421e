/// <summary>
/// An item id and count given as a reward by the task entry with EntryId, fixed at construction.
/// </summary>
public class TaskRewardItem
{
    public TaskRewardItem(int nEntryId, int nItemId, int nCount)
    {
        EntryId = nEntryId;
        ItemId = nItemId;
        Count = nCount;
    }

    public int EntryId { get; private set; }
    public int ItemId { get; private set; }
    public int Count { get; private set; }
}
