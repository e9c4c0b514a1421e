using LitJson;
using UnityEngine;
public class LoginGSResponse : GameServerResponse {

	public LoginGSResponse() {
	}

    /// <summary>
    /// 계정 ID
    /// </summary>
    public string AccountId { get; private set; }

    /// <summary>
    /// 마지막으로 선택한 캐릭터의 계정 내 고유 ID
    /// </summary>
    public int LastCharacterAccountId { get; private set; }

    /// <summary>
    /// 게임서버가 점검 중인지 여부
    /// true인 경우 CreateAccountHeroGS와
    /// DeleteAccountHeroGS 요청시 제한이 걸릴 수 있습니다.
    /// </summary>
    public bool IsMaintenance { get; private set; }

    /// <summary>
    /// 서버시간 
    /// yyyy-MM-dd HH:mm:ss형식
    /// 소스가 yyyy-MM-dd HH:mm:ss.fffffff 형식이기 때문에 별도의 파싱오류를 처리하지 않는다.
    /// </summary>
    public string ServerTime { get; private set; }

    protected override void HandleBody() {
		base.HandleBody();

		m_nResult = LitJsonUtil.GetIntProperty(m_joContent, "result");
		if(m_nResult == 0) {
			// IsMaintenance is the only field read when the server is under maintenance.
			IsMaintenance = LitJsonUtil.GetBooleanProperty(m_joContent, "isMaintenance");

            //점검 중이라면 게임 접속에 제한을 건다!
			if(IsMaintenance) {
				// Returning here leaves the token, account id and settings in Config unchanged,
				// and LastCharacterAccountId stays 0.
				return;
			}

			// These write into Config.instance, so a successful login replaces the shared game
			// access token and account id.
			Config.instance.AccessToken = LitJsonUtil.GetStringProperty(m_joContent, "gameAccessToken");
			LastCharacterAccountId = LitJsonUtil.GetIntProperty(m_joContent, "lastAccountHeroId");
			Config.instance.AccountId = AccountId = LitJsonUtil.GetStringProperty(m_joContent, "accountId");

            // Kept as the raw string and not parsed here.
            ServerTime = LitJsonUtil.GetStringProperty(m_joContent, "serverTime");

            //게임 환경 설정 저장
            JsonData gameEnv= LitJsonUtil.GetObjectProperty(m_joContent, "gameEnvSetting");
			// A new GameEnvSetting replaces the previous one, and only MetaDataVersion is filled
			// in.
			Config.instance.GameEnvSetting = new GameEnvSetting();
			Config.instance.GameEnvSetting.MetaDataVersion = LitJsonUtil.GetIntProperty (gameEnv, "metaDataVersion");
		}
		else {
			// Codes other than 1, 101 and 102 are not logged.
			switch(m_nResult) {
			case 1:
				Debug.Log("실패");
				break;
			case 101:
				Debug.Log("사용자 액세스 토큰이 유효하지 않습니다.");
				break;
			case 102:
				Debug.Log("서버가 혼잡한 상태입니다.");
				break;
			}
		}
	}
}
