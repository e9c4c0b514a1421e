/*
 * Runs the "LoginWithGoogle" command and exposes the Google user id. It follows the same pattern
 * as the Facebook login, copying "googleUserId" only when the content's "result" is 0.
 */
using LitJson;

public class LoginWithGoogleNACommand : NativeApiCommand {

    public LoginWithGoogleNACommand() : base("LoginWithGoogle") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new LoginWithGoogleNAResponse();
    }
}

//=============================================================================

public class LoginWithGoogleNAResponse : NativeApiResponse {

    public const int kResult_Canceled = 101;

    string m_sGoogleUserId;

    public LoginWithGoogleNAResponse() {
    }

    //===========================================================

    public string googleUserId { get { return m_sGoogleUserId; } }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
        int nResult = LitJsonUtil.GetIntProperty(m_joContent, "result");
        // On any non-zero result, for example kResult_Canceled (101), googleUserId stays null, so
        // callers should check the result before using the id.
        if (nResult == 0) {
            m_sGoogleUserId = LitJsonUtil.GetStringProperty(m_joContent, "googleUserId");
        }
    }
}
