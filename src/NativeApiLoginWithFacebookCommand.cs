/*
 * Runs the "LoginWithFacebook" command and exposes the app id and user id it returns. The response
 * reads "result" from the content and fills both ids only when that value is 0. After any other
 * result, such as kResult_Canceled (101), both properties stay null.
 */
using LitJson;

public class LoginWithFacebookNACommand : NativeApiCommand {

    public LoginWithFacebookNACommand() : base("LoginWithFacebook") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new LoginWithFacebookNAResponse();
    }
}

//=============================================================================

public class LoginWithFacebookNAResponse : NativeApiResponse {

    public const int kResult_Canceled = 101;

    string m_sFacebookAppId;
    string m_sFacebookUserId;

    public LoginWithFacebookNAResponse() {
    }

    //===========================================================

    public string facebookAppId { get { return m_sFacebookAppId; } }
    public string facebookUserId { get { return m_sFacebookUserId; } }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
        // Example: a content "result" of 101 skips both reads, so facebookUserId still returns
        // null afterwards.
        int nResult = LitJsonUtil.GetIntProperty(m_joContent, "result");
        if (nResult == 0) {
            m_sFacebookAppId = LitJsonUtil.GetStringProperty(m_joContent, "facebookAppId");
            m_sFacebookUserId = LitJsonUtil.GetStringProperty(m_joContent, "facebookUserId");
        }
    }

}
