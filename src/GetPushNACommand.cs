/// <summary>
/// Builds the native "GetPush" request with no extra fields; its reply is a GetPushNAResponse.
/// </summary>
public class GetPushNACommand : NativeApiCommand
{
    public GetPushNACommand()
        : base("GetPush")
    {
    }

    protected override NativeApiResponse CreateResponse()
    {
        return new GetPushNAResponse();
    }
}
