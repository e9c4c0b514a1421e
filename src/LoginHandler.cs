using UnityEngine;
using ClientCommon;
using ExitGames.Client.Photon;

// 8.2. PC 접속
public class LoginHandler : PhotonOperationHandler
{
    IntroController _controller;
    public LoginHandler(IntroController controller) : base(controller) 
    {
        // A typed reference is kept so the reply can reach the controller without casting.
        this._controller = controller;
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("LoginHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage); 

        // Only return code 0 counts as a successful login; any other code gets the game server's
        // login refusal alert, whose button tries the connection again.
        if(response.ReturnCode == 0)
        {
            // 로그인 응답 처리
            _controller.ResponseLoginHandler();
        }
        else
        {
            // 로그인에 실패하였습니다.
            _controller._view.Alert(Config.instance.Dic["A01_TXT_054"], Config.instance.Dic["A01_BTN_016"], _controller._view.TryServerConn);
        }
    }
}
