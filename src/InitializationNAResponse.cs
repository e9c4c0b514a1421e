/// <summary>
/// Reply to the initialization request; it parses no fields of its own.
/// </summary>
public class InitializationNAResponse : NativeApiResponse
{
    public InitializationNAResponse()
    {        
    }

    protected override void HandleBody()
    {
        base.HandleBody();
    }
}
