/// <summary>
/// Read-only schedule entry giving an id, a start time and an end time as integers, and a float
/// reward factor, all set once by the constructor.
/// </summary>
public class GouthanMineEventSchedule
{
    public int ScheduleId { get; private set; }
    public int StartTime { get; private set; }
    public int EndTime { get; private set; }
    public float RewardFactor { get; private set; }
    
    public GouthanMineEventSchedule(int nScheduleId, int nStartTime, int nEndTime, float fRewardFactor)
    {
        ScheduleId = nScheduleId;
        StartTime = nStartTime;
        EndTime = nEndTime;
        RewardFactor = fRewardFactor;
    }
}
