/*
 * Asks for the server list and keeps it as one raw string, read from "serverList" in the response
 * content. The command sends nothing beyond its name, and any parsing of the string is left to the
 * caller.
 */
using LitJson;

public class ServerListNACommand : NativeApiCommand {

    public ServerListNACommand() : base("ServerList") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new ServerListNAResponse();
    }
}

//=============================================================================

public class ServerListNAResponse : NativeApiResponse {

    string m_sServerList;

    public ServerListNAResponse() {
    }

    //===========================================================

    public string serverList { get { return m_sServerList; } }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
        // Stored exactly as received, with no splitting or validation.
        m_sServerList = LitJsonUtil.GetStringProperty(m_joContent, "serverList");
    }
}
