/// <summary>
/// Reply to a server health check; it parses no fields of its own.
/// </summary>
public class HealthCheckServerNAResponse : NativeApiResponse
{
    public HealthCheckServerNAResponse()
    {        
    }

    protected override void HandleBody()
    {
        base.HandleBody();
    }
}
