/// <summary>
/// Dungeon event window with a clear counter.
/// </summary>
public class DungeonKingEvent
{
	public DungeonKingEvent(string sStartTime, string sEndTime)
	{
		// The format needs an offset such as "+09:00". A string that does not match throws
		// FormatException. The invariant culture is used, not the device's. .DateTime keeps
		// the clock time as written and drops the offset.
		this.StartTime = System.DateTimeOffset.ParseExact(sStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
		this.EndTime = System.DateTimeOffset.ParseExact(sEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
		this.DungeonKingEventEntryList = new System.Collections.Generic.List<DungeonKingEventEntry>();
		this.DungeonKingEventClearCount = 0;
	}
	
	public System.DateTime StartTime { get; private set; }
	public System.DateTime EndTime { get; private set; }
	public int DungeonKingEventClearCount { get; set; }
	public System.Collections.Generic.List<DungeonKingEventEntry> DungeonKingEventEntryList { get; private set; }
}
