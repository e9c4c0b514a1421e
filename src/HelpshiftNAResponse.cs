/// <summary>
/// Native reply that adds nothing to the base body handling.
/// </summary>
public class HelpshiftNAResponse : NativeApiResponse
{
    public HelpshiftNAResponse()
    {        
    }

    protected override void HandleBody()
    {
        base.HandleBody();
    }
}
