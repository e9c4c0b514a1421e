using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using LitJson;
using UnityEngine;

/// <summary>
/// Base for web commands. Run posts the request content as JSON to url (here
/// Config.instance.GameServerApiUrl), and raises Finished on the main thread once the reply is
/// parsed into the response from CreateResponse.
/// </summary>
public abstract class GameServerCommand
{
    private const int kResult_OK = 0;

    private const int kResult_Error = 1;

    private string m_sName;

    private int m_nResult;

    private Exception m_error;

    private GameServerResponse m_response;

    private JsonData m_joRequestContent;

    public event EventHandler Finished;

    protected GameServerCommand(string sName)
    {
        m_sName = sName;
    }

    /// <summary>
    /// The transport result: 0 when a reply came back and was parsed, whatever that reply says.
    /// </summary>
    public int result
    {
        get { return m_nResult; }
    }

    /// <summary>
    /// Why the command or its reply failed: the transport or parse error, else the reply's message.
    /// </summary>
    public Exception error
    {
        get { return m_error; }
    }

    public GameServerResponse response
    {
        get { return m_response; }
    }

    /// <summary>
    /// True when a reply came back and was parsed, whatever it says.
    /// </summary>
    public bool isOK
    {
        get { return m_nResult == kResult_OK; }
    }

    public bool isAllOK
    {
        get { return m_nResult == kResult_OK && m_response != null && m_response.isOK; }
    }

    protected abstract GameServerResponse CreateResponse();

    /// <summary>
    /// Where the request is posted.
    /// </summary>
    protected virtual string url
    {
        get { return Config.instance.GameServerApiUrl; }
    }

    /// <summary>
    /// The request body. The base holds the command name under "cmd"; subclasses add their fields.
    /// </summary>
    protected virtual JsonData MakeRequestContent()
    {
        JsonData joContent = new JsonData();
        joContent["cmd"] = m_sName;
        return joContent;
    }

    public void Run()
    {
        m_joRequestContent = MakeRequestContent();
        PhotonEngine.Instance.StartCoroutine(Post(url, m_joRequestContent.ToJson()));
    }

    private IEnumerator Post(string sUrl, string sContent)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/json";
        WWW www = new WWW(sUrl, Encoding.UTF8.GetBytes(sContent), headers);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            m_nResult = kResult_Error;
            m_error = new Exception(www.error);
        }
        else
        {
            try
            {
                m_response = CreateResponse();
                m_response.Handle(www.text);
                m_nResult = kResult_OK;

                if (!m_response.isOK)
                    m_error = new Exception(m_response.errorMessage);
            }
            catch (Exception ex)
            {
                m_nResult = kResult_Error;
                m_error = ex;
            }
        }

        www.Dispose();

        if (Finished != null)
            Finished(this, EventArgs.Empty);
    }

    public string Trace()
    {
        StringBuilder sbLog = new StringBuilder();
        sbLog.Append("[" + this.GetType().Name + "]");
        sbLog.Append(System.Environment.NewLine);
        sbLog.Append("# Command.result: " + m_nResult);
        sbLog.Append(System.Environment.NewLine);
        sbLog.Append("# Command.error: " + (m_error == null ? "null" : m_error.Message));
        sbLog.Append(System.Environment.NewLine);
        sbLog.Append("# Command.request : " + (m_joRequestContent == null ? "null" : m_joRequestContent.ToJson()));
        sbLog.Append(System.Environment.NewLine);
        sbLog.Append(m_response == null ? "# Response : null" : m_response.Trace());

        return sbLog.ToString();
    }
}
