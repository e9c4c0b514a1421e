/// <summary>
/// Asks the version gate server, at apiUrl, whether this client build may run on its platform,
/// and where the auth server is. Its request carries no command name.
/// </summary>
public class StageFarmVersionGateServerCommand : GameServerCommand
{
    /// <summary>
    /// The version gate server's address, a setting.
    /// </summary>
    public static string apiUrl;

    public StageFarmVersionGateServerCommand()
        : base(null)
    {
    }

    public int PlatformId { get; set; }

    public string VersionName { get; set; }

    public int BuildNo { get; set; }

    protected override string url
    {
        get { return apiUrl; }
    }

    protected override GameServerResponse CreateResponse()
    {
        return new StageFarmVersionGateServerResponse();
    }

    protected override LitJson.JsonData MakeRequestContent()
    {
        LitJson.JsonData joContent = new LitJson.JsonData();
        joContent["platformId"] = PlatformId;
        joContent["versionName"] = VersionName;
        joContent["buildNo"] = BuildNo;
        return joContent;
    }
}
