/// <summary>
/// Builds the native "Initialization" request, sending the language set by the caller under the
/// "language" key; its reply is an InitializationNAResponse.
/// </summary>
public class InitializationNACommand : NativeApiCommand
{
    /// <summary>
    /// Starts as string.Empty rather than null, so the key carries a string even if Language is
    /// never set.
    /// </summary>
    private string m_sLanguage = string.Empty;

    public InitializationNACommand()
        : base("Initialization")
    {
    }

    public string Language
    {
        get { return m_sLanguage; }
        set { m_sLanguage = value; }
    }

    protected override NativeApiResponse CreateResponse()
    {
        return new InitializationNAResponse();
    }

    protected override LitJson.JsonData MakeRequestContent()
    {
        LitJson.JsonData joContent = base.MakeRequestContent();
        joContent["language"] = m_sLanguage;

        return joContent;
    }
}
