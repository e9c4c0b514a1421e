/*
 * Runs the "LoginWithCalraro" command and exposes the user id and private key that come back.
 * CreateResponse ties the command to its response type, whose HandleBody reads both strings from
 * the content after the inherited handling.
 */
using LitJson;

public class LoginWithCalraroNACommand : NativeApiCommand {

    public LoginWithCalraroNACommand() : base("LoginWithCalraro") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new LoginWithCalraroNAResponse();
    }
}

//=============================================================================

public class LoginWithCalraroNAResponse : NativeApiResponse {

    /// <summary>
    /// Result code 101 under this name, for callers comparing the response result.
    /// </summary>
    public const int kResult_Canceled = 101;

    string m_sCalraroUserId;
    string m_sCalraroPrivateKey;

    public LoginWithCalraroNAResponse() {
    }

    //===========================================================

    public string calraroUserId { get { return m_sCalraroUserId; } }
    public string calraroPrivateKey { get { return m_sCalraroPrivateKey; } }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
        // Both values are read whatever the result is, unlike the Facebook and Google responses,
        // which read their ids only when the result is 0.
        m_sCalraroUserId = LitJsonUtil.GetStringProperty(m_joContent, "calraroUserId");
        m_sCalraroPrivateKey = LitJsonUtil.GetStringProperty(m_joContent, "calraroPrivateKey");
    }
}
