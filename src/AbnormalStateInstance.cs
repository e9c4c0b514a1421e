/// <summary>
/// Pairs an abnormal-state instance id with the AbnormalState value it tracks.
/// </summary>
public class AbnormalStateInstance
{
    public long AbnormalStateInstanceId;
    public AbnormalState abnormalStateInstance;
}
