/*
 * Sends player details under the command name "PlayerInfo". Callers fill the write-only string
 * properties, and MakeRequestContent then copies all eight of them into the inherited request
 * object under lowercase keys such as "playerid" and "userdata". The response adds nothing beyond
 * the inherited handling.
 */
using LitJson;

public class PlayerInfoNACommand : NativeApiCommand {

    /// <summary>
    /// Every field is a string, including level, exp, vip and dia, so callers must format numbers
    /// before setting them. Any field left unset stays null.
    /// </summary>
    string m_sPlayerId;
    string m_sName;
    string m_sServerId;
    string m_sLevel;
    string m_sExp;
    string m_sVip;
    string m_sDia;
    string m_sUserData;

    public PlayerInfoNACommand() : base("PlayerInfo") {
    }

    //===========================================================


    public string playerId { set { m_sPlayerId = value; } }
    
    public string name { set { m_sName = value; } }

    public string serverId { set { m_sServerId = value; } }

    public string level { set { m_sLevel = value; } }

    public string exp { set { m_sExp = value; } }

    public string vip { set { m_sVip = value; } }

    public string dia { set { m_sDia = value; } }

    public string userData { set { m_sUserData = value; } }

    protected override NativeApiResponse CreateResponse() {
        return new PlayerInfoNAResponse();
    }

    protected override JsonData MakeRequestContent() {
        JsonData joRet = base.MakeRequestContent();
        // The keys are all lowercase (for example "serverid", not "serverId"), and all eight are
        // written even when a field was never set.
        joRet["playerid"] = m_sPlayerId;
        joRet["name"] = m_sName;
        joRet["serverid"] = m_sServerId;
        joRet["level"] = m_sLevel;
        joRet["exp"] = m_sExp;
        joRet["vip"] = m_sVip;
        joRet["dia"] = m_sDia;
        joRet["userdata"] = m_sUserData;

        return joRet;
    }
}


//=============================================================================

public class PlayerInfoNAResponse : NativeApiResponse {

    public PlayerInfoNAResponse() {
    }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
    }
}
