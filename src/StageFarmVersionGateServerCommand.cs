using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using LitJson;
using UnityEngine;

/// <summary>
/// Asks the version gate server, at apiUrl, whether this client build may run on its platform,
/// and where the auth server is. It posts its request as JSON like the auth-server commands.
/// </summary>
public class StageFarmVersionGateServerCommand
{
    /// <summary>
    /// The version gate server's address, a setting.
    /// </summary>
    public static string apiUrl;

    private Exception m_error;

    private StageFarmVersionGateServerResponse m_response;

    private JsonData m_joRequestContent;

    public event EventHandler Finished;

    public int PlatformId { get; set; }

    public string VersionName { get; set; }

    public int BuildNo { get; set; }

    public Exception error
    {
        get { return m_error; }
    }

    public StageFarmVersionGateServerResponse response
    {
        get { return m_response; }
    }

    /// <summary>
    /// True when a reply came back and was parsed, whatever it says.
    /// </summary>
    public bool isOK
    {
        get { return m_response != null && m_error == null; }
    }

    public void Run()
    {
        m_joRequestContent = new JsonData();
        m_joRequestContent["platformId"] = PlatformId;
        m_joRequestContent["versionName"] = VersionName;
        m_joRequestContent["buildNo"] = BuildNo;
        PhotonEngine.Instance.StartCoroutine(Post(apiUrl, m_joRequestContent.ToJson()));
    }

    private IEnumerator Post(string sUrl, string sContent)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/json";
        WWW www = new WWW(sUrl, Encoding.UTF8.GetBytes(sContent), headers);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            m_error = new Exception(www.error);
        }
        else
        {
            try
            {
                StageFarmVersionGateServerResponse response = new StageFarmVersionGateServerResponse();
                response.Handle(www.text);
                m_response = response;
            }
            catch (Exception ex)
            {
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
        sbLog.Append("[" + GetType().Name + "]");
        sbLog.Append(Environment.NewLine);
        sbLog.Append("# Command.error: " + (m_error == null ? "null" : m_error.Message));
        sbLog.Append(Environment.NewLine);
        sbLog.Append("# Command.request : " + (m_joRequestContent == null ? "null" : m_joRequestContent.ToJson()));
        sbLog.Append(Environment.NewLine);
        sbLog.Append(m_response == null ? "# Response : null" : m_response.Trace());

        return sbLog.ToString();
    }
}
