/// <summary>
/// Reply of the version gate server: on success the auth server's address; a result of 101 means
/// the build is too old, and DownloadUrl is where the new one is.
/// </summary>
public class StageFarmVersionGateServerResponse : AuthServerResponse
{
    public string ServerUrl { get; private set; }

    public string DownloadUrl { get; private set; }

    protected override void HandleBody()
    {
        base.HandleBody();
        if (LitJsonUtil.Contains(m_joContent, "serverUrl"))
            ServerUrl = LitJsonUtil.GetStringProperty(m_joContent, "serverUrl");
        if (LitJsonUtil.Contains(m_joContent, "downloadUrl"))
            DownloadUrl = LitJsonUtil.GetStringProperty(m_joContent, "downloadUrl");
    }
}
