/// <summary>
/// Signs an account in to the login service with its user id and secret; the reply carries the
/// access token for the game server.
/// </summary>
public class LoginASCommand : AuthServerCommand
{
    private string m_sUserId;

    private string m_sUserSecret;

    private int m_nLanguageId;

    public LoginASCommand()
        : base("Login")
    {
    }

    public string userId
    {
        get { return m_sUserId; }
        set { m_sUserId = value; }
    }

    public string userSecret
    {
        get { return m_sUserSecret; }
        set { m_sUserSecret = value; }
    }

    public int languageId
    {
        get { return m_nLanguageId; }
        set { m_nLanguageId = value; }
    }

    protected override AuthServerResponse CreateResponse()
    {
        return new LoginASResponse();
    }

    protected override LitJson.JsonData MakeRequestContent()
    {
        LitJson.JsonData joContent = base.MakeRequestContent();
        joContent["userId"] = m_sUserId;
        joContent["userSecret"] = m_sUserSecret;
        joContent["languageId"] = m_nLanguageId;

        return joContent;
    }
}
