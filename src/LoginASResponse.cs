/*
 * Holds the auth-server login reply. HandleBody copies userType, accessToken and lastGameServerId
 * into private fields, which read-only properties expose.
 */
using LitJson;
using UnityEngine;


public class LoginASResponse : AuthServerResponse {

    /// <summary>
    /// 사용자 구분
    /// </summary> 
    private int m_nUserType;
    /// <summary>
    /// 사용자 액세스 토큰
    /// </summary>
    private string m_sAccessToken;
    /// <summary>
    /// 로그인 게임서버
    /// </summary>
	private int m_nGameServer;

    public LoginASResponse() {
	}

    public int userType {
		get {
			return m_nUserType;
		}
	}
	
	public string accessToken {
		get {
			return m_sAccessToken;
		}
	}
	
	public int lastGameServer {
		get {
			return m_nGameServer;
		}
	}

	/// <summary>
	/// Unlike most replies here, these fields are read without checking result, so they are set
	/// whatever result the server returns.
	/// </summary>
	protected override void HandleBody() {
		base.HandleBody();
		m_nUserType = LitJsonUtil.GetIntProperty(m_joContent, "userType");
		m_sAccessToken = LitJsonUtil.GetStringProperty(m_joContent, "accessToken");
		m_nGameServer = LitJsonUtil.GetIntProperty(m_joContent, "lastGameServerId");
	}
}
