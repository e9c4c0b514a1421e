/// <summary>
/// Reply to an achievement unlock; it parses nothing beyond the base body handling.
/// </summary>
public class AchievementUnlockNAResponse : NativeApiResponse
{
    public AchievementUnlockNAResponse()
    {        
    }

    protected override void HandleBody()
    {
        base.HandleBody();
    }
}
