/// <summary>
/// Shared reply for account creation. After the base body handling, HandleBody reads "userId" and
/// "userSecret" from the reply JSON into read-only properties that subclasses may override.
/// </summary>
public abstract class CreateUserASResponse : AuthServerResponse
{
    private string m_sUserId;

    private string m_sUserSecret;

    protected CreateUserASResponse()
    {
    }

    public virtual string userId
    {
        get { return m_sUserId; }
    }

    public virtual string userSecret
    {
        get { return m_sUserSecret; }
    }

    protected override void HandleBody()
    {
        base.HandleBody();

        // Both fields stay null until HandleBody runs.
        m_sUserId = LitJsonUtil.GetStringProperty(m_joContent, "userId");
        m_sUserSecret = LitJsonUtil.GetStringProperty(m_joContent, "userSecret");
    }
}
