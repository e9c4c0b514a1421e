/// <summary>
/// Builds the native "HealthCheckServer" request for one server, sending the integer serverId under
/// the "serverId" key; its reply is a HealthCheckServerNAResponse.
/// </summary>
public class HealthCheckServerNACommand : NativeApiCommand
{
    /// <summary>
    /// Defaults to 0 when serverId is never set, and 0 is then sent.
    /// </summary>
    private int m_nServerId;

    public HealthCheckServerNACommand()
        : base("HealthCheckServer")
    {
    }

    public int serverId
    {
        get { return m_nServerId; }
        set { m_nServerId = value; }
    }

    protected override NativeApiResponse CreateResponse()
    {
        return new HealthCheckServerNAResponse();
    }

    protected override LitJson.JsonData MakeRequestContent()
    {
        LitJson.JsonData joContent = base.MakeRequestContent();
        joContent["serverId"] = m_nServerId;

        return joContent;
    }
}
