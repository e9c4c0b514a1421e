/// <summary>
/// What a daily activity entry counts (DailyActiveEntry.ObjectType).
/// </summary>
public enum DailyActiveEntryObjectType
{
	TRADESHIP = 9,
}
