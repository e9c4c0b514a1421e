/// <summary>
/// Builds the native "ExitPopup" request with no extra fields; its reply is an ExitPopupNAResponse.
/// </summary>
public class ExitPopupNACommand : NativeApiCommand
{
    public ExitPopupNACommand()
        : base("ExitPopup")
    {
    }

    protected override NativeApiResponse CreateResponse()
    {
        return new ExitPopupNAResponse();
    }
}
