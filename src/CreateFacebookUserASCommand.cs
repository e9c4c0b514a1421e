/// <summary>
/// Asks the login service to create an account tied to a Facebook user id.
/// </summary>
public class CreateFacebookUserASCommand : CreateUserASCommand
{
    /// <summary>
    /// Sent as facebookAppId in the request body built by MakeRequestContent.
    /// </summary>
    private string m_sFacebookAppId;

    private string m_sFacebookUserId;

    /// <summary>
    /// Hands the base class the request name for this command.
    /// </summary>
    public CreateFacebookUserASCommand()
        : base("CreateFacebookUser")
    {
    }

    public string facebookAppId
    {
        get { return m_sFacebookAppId; }
        set { m_sFacebookAppId = value; }
    }

    public string facebookUserId
    {
        get { return m_sFacebookUserId; }
        set { m_sFacebookUserId = value; }
    }

    /// <summary>
    /// Supplies the response object the base command uses for this request's reply.
    /// </summary>
    protected override AuthServerResponse CreateResponse()
    {
        return new CreateFacebookUserASResponse();
    }

    protected override LitJson.JsonData MakeRequestContent()
    {
        // Starts from the base content so the common user fields stay, then adds the app and user
        // ids; set both properties before the request is built.
        LitJson.JsonData joContent = base.MakeRequestContent();
        joContent["facebookAppId"] = m_sFacebookAppId;
        joContent["facebookUserId"] = m_sFacebookUserId;

        return joContent;
    }
}
