/*
 * Asks for client details and stores the platform id, version name, build number and language that
 * come back. The command sends no extra request fields. The response's HandleBody copies the four
 * values from the content into read-only properties in one pass, after the inherited handling.
 */
using LitJson;

public class NativeClientInfoNACommand : NativeApiCommand {

    public NativeClientInfoNACommand() : base("NativeClientInfo") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new NativeClientInfoNAResponse();
    }
}

public class NativeClientInfoNAResponse : NativeApiResponse {

    int m_nPlatformId;
    string m_sVersionName;
    int m_nBuildNo;
    string m_sLanguage;

    public NativeClientInfoNAResponse() {
    }

    //===========================================================

    public int PlatformId { get { return m_nPlatformId; } }
    public string VersionName { get { return m_sVersionName; } }
    public int BuildNo { get { return m_nBuildNo; } }
    public string Language { get { return m_sLanguage; } }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
        // Platform id and build number are read as integers, and version name and language as
        // strings. The JSON keys stay camelCase even though the properties are PascalCase.
        m_nPlatformId = LitJsonUtil.GetIntProperty(m_joContent, "platformId");
        m_sVersionName = LitJsonUtil.GetStringProperty(m_joContent, "versionName");
        m_nBuildNo = LitJsonUtil.GetIntProperty(m_joContent, "buildNo");
        m_sLanguage = LitJsonUtil.GetStringProperty(m_joContent, "language");
    }
}
