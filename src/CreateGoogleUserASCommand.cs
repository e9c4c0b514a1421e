/// <summary>
/// Builds the "CreateGoogleUser" auth-server request by adding the caller's Google user ID to the
/// base request JSON. Its reply is parsed by CreateGoogleUserASResponse, which supplies userId and
/// userSecret.
/// </summary>
public class CreateGoogleUserASCommand : CreateUserASCommand
{
    private string m_sGoogleUserId;

    public CreateGoogleUserASCommand()
        : base("CreateGoogleUser")
    {
    }

    public string googleUserId
    {
        get { return m_sGoogleUserId; }
        set { m_sGoogleUserId = value; }
    }

    protected override AuthServerResponse CreateResponse()
    {
        return new CreateGoogleUserASResponse();
    }

    protected override LitJson.JsonData MakeRequestContent()
    {
        LitJson.JsonData joContent = base.MakeRequestContent();
        joContent["googleUserId"] = m_sGoogleUserId;

        return joContent;
    }
}
