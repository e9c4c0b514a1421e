/*
 * Runs the "TogglePush" command and exposes whether push is enabled afterwards. The command sends
 * only its name, and the response's HandleBody reads the boolean "pushEnabled" from the content
 * after the inherited handling.
 */
using LitJson;

public class TogglePushNACommand : NativeApiCommand {

    public TogglePushNACommand() : base("TogglePush") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new TogglePushNAResponse();
    }
}

//=============================================================================

public class TogglePushNAResponse : NativeApiResponse {

    bool m_bPushEnabled;

    public TogglePushNAResponse() {
    }

    //===========================================================

    public bool pushEnabled { get { return m_bPushEnabled; } }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
        // Read without checking the result code.
        m_bPushEnabled = LitJsonUtil.GetBooleanProperty(m_joContent, "pushEnabled");
    }
}
