/*
 * Sends a text string under the command name "Logging". The caller sets content, and
 * MakeRequestContent adds it under "content" to the request object the base class builds. The
 * response carries nothing beyond the inherited handling.
 */
using LitJson;

public class LoggingNACommand : NativeApiCommand {

    /// <summary>
    /// Starts as an empty string rather than null, so a command sent without setting content still
    /// carries an empty value.
    /// </summary>
    string m_sContent = string.Empty;

    public LoggingNACommand() : base("Logging") {
    }

    //===========================================================

    public string content { get { return m_sContent; } set { m_sContent = value; } }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new LoggingNAResponse();
    }
    protected override JsonData MakeRequestContent() {
        JsonData joRet = base.MakeRequestContent();
        joRet["content"] = m_sContent;
        return joRet;
    }
}

//=============================================================================

public class LoggingNAResponse : NativeApiResponse {

    public LoggingNAResponse() {
    }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
    }
}
