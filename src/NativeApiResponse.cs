/// <summary>
/// Base for replies from the phone's native layer. A result of 0 means success; any other value
/// is an error code.
/// </summary>
public abstract class NativeApiResponse
{
    public const int kResult_OK = 0;

    protected LitJson.JsonData m_joContent;

    protected int m_nResult;

    protected string m_sErrorMessage;

    protected NativeApiResponse()
    {
    }

    public virtual int result
    {
        get { return m_nResult; }
    }

    public virtual string errorMessage
    {
        get { return m_sErrorMessage; }
    }

    public virtual bool isOK
    {
        get { return m_nResult == kResult_OK; }
    }

    /// <summary>
    /// Parses the reply text and reads result and the optional errMsg. The body is parsed whatever
    /// the result; the replies that need it check result themselves. Malformed text throws.
    /// </summary>
    public virtual void Handle(string sResponse)
    {
        m_joContent = LitJson.JsonMapper.ToObject(sResponse);
        m_nResult = LitJsonUtil.GetIntProperty(m_joContent, "result");

        if (LitJsonUtil.Contains(m_joContent, "errMsg"))
            m_sErrorMessage = LitJsonUtil.GetStringProperty(m_joContent, "errMsg");

        HandleBody();
    }

    protected virtual void HandleBody()
    {
    }

    public virtual string Trace()
    {
        System.Text.StringBuilder sbLog = new System.Text.StringBuilder();
        sbLog.Append("[" + this.GetType().Name + "]");
        sbLog.Append(System.Environment.NewLine);
        sbLog.Append("# Response.result: " + m_nResult);
        sbLog.Append(System.Environment.NewLine);
        sbLog.Append("# Response.errorMessage: " + (m_sErrorMessage == null ? "null" : m_sErrorMessage));
        sbLog.Append(System.Environment.NewLine);
        sbLog.Append("# Response.content : " + (m_joContent == null ? "null" : m_joContent.ToJson()));

        return sbLog.ToString();
    }
}
