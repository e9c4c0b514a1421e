/// <summary>
/// Describes a daily activity entry: what it counts, the target count, the points it gives and the
/// progress so far.
/// </summary>
public class DailyActiveEntry
{
	public DailyActiveEntry(int nEntryId, string sName, string sNameKey, int nObjectType, int nObjectValue, int nActivePoint, int nCurrentObjectCount, int nObjectCount)
	{
		this.EntryId = nEntryId;
		this.Name = sName;
		this.NameKey = sNameKey;
		// The given name is replaced by the text Config.instance.Dic holds for sNameKey.
		this.Name = Config.instance.Dic[sNameKey];
		this.ObjectType = nObjectType;
		this.ObjectValue = nObjectValue;
		this.ActivePoint = nActivePoint;
        this.CurrentObjectCount = nCurrentObjectCount;
		this.ObjectCount = nObjectCount;
	}
	
	public int EntryId { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public int ObjectType { get; private set; }
	public int ObjectValue { get; private set; }
	public int ActivePoint { get; private set; }
	/// <summary>
	/// Progress toward ObjectCount; it has a public setter, while the target stays fixed.
	/// </summary>
	public int CurrentObjectCount { get; set; }
	public int ObjectCount { get; private set; }

	/// <summary>
	/// What an entry counts (ObjectType); 4 are dungeon plays, clears and sweeps.
	/// </summary>
	public enum ObjectTypeIndex
	{
		Dungeon = 4,
	}
}
