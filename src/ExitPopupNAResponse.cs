/// <summary>
/// Reply to the exit-popup request; it adds a result-code constant but parses nothing.
/// </summary>
public class ExitPopupNAResponse : NativeApiResponse
{
    public const int kResult_NotExistsHandler = 101;

    public ExitPopupNAResponse()
    {        
    }

    protected override void HandleBody()
    {
        base.HandleBody();
    }
}
