/// <summary>
/// What a daily activity entry counts (DailyActiveEntry.ObjectType).
/// </summary>
public enum ObjectType
{
	Constellation = 11,
}
