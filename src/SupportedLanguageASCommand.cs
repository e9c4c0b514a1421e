using LitJson;

/// <summary>
/// Supported Language AS 명령.
/// </summary>
public class SupportedLanguageASCommand : AuthServerCommand {
	 /// <summary>
	/// 생성자.
	/// </summary>
	public SupportedLanguageASCommand()
		: base("SupportedLanguages") {
	}

    protected override AuthServerResponse CreateResponse()
    {
        return new SupportedLanguageASResponse();
    }

    /// <summary>
    /// Has no request fields of its own. The response updates the language settings in Config.
    /// </summary>
    protected override JsonData MakeRequestContent()
    {
        return base.MakeRequestContent();
    }
}
