/// <summary>
/// What a daily activity entry counts (DailyActiveEntry.ObjectType).
/// </summary>
public enum DailyActiveObjectType
{
	DAO_DailyQuestCompleteCount = 13,
}
