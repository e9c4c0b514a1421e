/// <summary>
/// Asks for the client texts of a language.
/// </summary>
public class ClientTextsASCommand : AuthServerCommand
{
    /// <summary>
    /// Builds the auth-server request named ClientTexts, which carries a language id. Set
    /// languageId before sending; it stays 0 if never set. MakeRequestContent adds it to the base
    /// JSON content, and CreateResponse supplies the ClientTextsASResponse that receives the reply.
    /// </summary>
    private int m_nLanguageId;

    public ClientTextsASCommand()
        : base("ClientTexts")
    {
    }

    public int languageId
    {
        get { return m_nLanguageId; }
        set { m_nLanguageId = value; }
    }

    protected override AuthServerResponse CreateResponse()
    {
        return new ClientTextsASResponse();
    }

    protected override LitJson.JsonData MakeRequestContent()
    {
        LitJson.JsonData joContent = base.MakeRequestContent();
        // Keeps every field the base content already holds and adds the language under the
        // "languageId" key.
        joContent["languageId"] = m_nLanguageId;

        return joContent;
    }
}
