/// <summary>
/// Base reply that turns a server reply into a result code, optional error text and content. Handle
/// parses the string as JSON, reads "result" and, when present, "errMsg". It then calls the
/// subclass hook HandleBody only if bodyHandlingRequired holds, which by default means the result
/// equals kResult_OK. HandleFX instead keeps the raw string, forces the result to OK and runs the
/// same hook without parsing. Trace formats the stored state for logging.
/// </summary>
public abstract class GameServerResponse
{
    public const int kResult_OK = 0;

    public const int kResult_Error = 1;

    protected LitJson.JsonData m_joContent;

    protected string m_sContent;

    protected int m_nResult;

    protected string m_sErrorMessage;

    protected GameServerResponse()
    {    
    }
    
    public virtual LitJson.JsonData content
    {
        get { return m_joContent; }
    }

    public virtual string contentString
    {
        get { return m_sContent; }
    }

    public virtual int result
    {
        get { return m_nResult; }
    }

    public virtual string errorMessage
    {
        get
        {
            return m_sErrorMessage;
        }
    }
    
    public virtual bool isOK
    {
        get { return m_nResult == kResult_OK; }
    }

    /// <summary>
    /// Override this to let HandleBody run on failed replies as well.
    /// </summary>
    protected virtual bool bodyHandlingRequired
    {
        get { return isOK; }
    }

    public virtual void Handle(string sResponse)
    {
        m_joContent = LitJson.JsonMapper.ToObject(sResponse);
        m_nResult = LitJsonUtil.GetIntProperty(m_joContent, "result");

        // Without an "errMsg" key the error message keeps its earlier value, which is null on a
        // fresh object, and Trace then prints "null".
        if (LitJsonUtil.Contains(m_joContent, "errMsg"))
            m_sErrorMessage = LitJsonUtil.GetStringProperty(m_joContent, "errMsg");

        // For {"result":1,"errMsg":"x"}, result is 1 and errorMessage is "x", isOK is false, and
        // HandleBody is skipped.
        if (bodyHandlingRequired)
        {
            HandleBody();
        }
    }

    public virtual void HandleFX(string sResponse)
    {
        // m_joContent is not set here, so on a fresh object a HandleBody that reads it sees null.
        m_sContent = sResponse;
        m_nResult = kResult_OK;

        if (bodyHandlingRequired)
        {
            HandleBody();
        }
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
