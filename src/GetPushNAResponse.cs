/// <summary>
/// Reply to GetPush: after the base body handling it reads the "pushEnabled" flag, exposed
/// read-only as pushEnabled.
/// </summary>
public class GetPushNAResponse : NativeApiResponse
{
    private bool m_bPushEnabled;

    public GetPushNAResponse()
    {        
    }

    public bool pushEnabled
    {
        get { return m_bPushEnabled; }
    }

    protected override void HandleBody()
    {
        base.HandleBody();
        m_bPushEnabled = LitJsonUtil.GetBooleanProperty(m_joContent, "pushEnabled");
    }
}
