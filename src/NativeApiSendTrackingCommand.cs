/*
 * Sends a tracking entry under the command name "SendTracking". The caller sets token and Value,
 * and MakeRequestContent writes them under "token" and "value" in the inherited request object.
 * The response has no fields of its own.
 */
using LitJson;

public class SendTrackingNACommand : NativeApiCommand {

    string m_sToken;
    string m_sValue;

    public SendTrackingNACommand() : base("SendTracking") {
    }

    //===========================================================

    public string token { get { return m_sToken; } set { m_sToken = value; } }

    /// <summary>
    /// The property is named with a capital V, while its JSON key is the lowercase "value".
    /// </summary>
    public string Value { get { return m_sValue; } set { m_sValue = value; } }

    protected override NativeApiResponse CreateResponse() {
        return new SendTrackingNAResponse();
    }
    protected override JsonData MakeRequestContent() {
        JsonData joRet = base.MakeRequestContent();
        joRet["token"] = m_sToken;
        joRet["value"] = m_sValue;
        return joRet;
    }
}


//=============================================================================

public class SendTrackingNAResponse : NativeApiResponse {

    public SendTrackingNAResponse() {
    }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
    }
}
