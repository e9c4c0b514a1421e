/// <summary>
/// A time of day, in seconds from midnight, a contest opens.
/// </summary>
public class OpenSchedule
{
	public OpenSchedule(int nScheduleId, int nOpenTime)
	{
		ScheduleId = nScheduleId;
		OpenTime = nOpenTime;
	}

	public int ScheduleId { get; private set; }
	public int OpenTime { get; private set; }
}
