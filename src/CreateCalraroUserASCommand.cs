/// <summary>
/// Asks the login service to create, or look up, the account of a Calraro user.
/// </summary>
public class CreateCalraroUserASCommand : CreateUserASCommand
{
    /// <summary>
    /// Sent as calraroUserId in the request body built by MakeRequestContent.
    /// </summary>
    private string m_sCalraroUserId;

    private string m_sCalraroPrivateKey;

    /// <summary>
    /// Hands the base class the request name for this command.
    /// </summary>
    public CreateCalraroUserASCommand()
        : base("CreateCalraroUser")
    {
    }

    public string calraroUserId
    {
        get { return m_sCalraroUserId; }
        set { m_sCalraroUserId = value; }
    }

    public string calraroPrivateKey
    {
        get { return m_sCalraroPrivateKey; }
        set { m_sCalraroPrivateKey = value; }
    }

    /// <summary>
    /// Supplies the response object the base command uses for this request's reply.
    /// </summary>
    protected override AuthServerResponse CreateResponse()
    {
        return new CreateCalraroUserASResponse();
    }

    protected override LitJson.JsonData MakeRequestContent()
    {
        // Starts from the base content so the common user fields stay, then adds the two Calraro
        // fields; both properties must be set before the request is built.
        LitJson.JsonData joContent = base.MakeRequestContent();
        joContent["calraroUserId"] = m_sCalraroUserId;
        joContent["calraroPrivateKey"] = m_sCalraroPrivateKey;

        return joContent;
    }
}
