using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using Rappelz.Common;
using ExitGames.Client.Photon;

// 8.3.1. 나의 캐릭터 정보 요청 (My Account Hero Information)
public class MyAccountHeroInfoHandler : PhotonOperationHandler
{
    IntroController _controller;
    public MyAccountHeroInfoHandler(IntroController controller) : base(controller) 
    {
        _controller = controller; 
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
        Debug.Log("MyAccountHeroInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage); 
        
        if(response.ReturnCode == 0)
        {
            // Parameter key 2 carries the serialized reply body.
            MyAccountHeroInfoResponseBody resBody = Body.DeserializeRaw<MyAccountHeroInfoResponseBody>((byte[])response.Parameters[2]);

            // Continent 0 means the town; any other id is padded to two digits, so 3 gives
            // "Region_03" and 12 gives "Region_12".
            string loadSceneName = resBody.continentId == 0 ? "Town" : "Region_" + resBody.continentId.ToString("0#");
            string type = resBody.continentId == 0 ? "Town" : "Region";
            _controller._view.DisplaySteps("Start LoadScene : " + loadSceneName);
            // The coroutine is started by name, so the view must keep a method called LoadScene
            // that takes the scene name.
            _controller._view.StartCoroutine("LoadScene", loadSceneName);
        }
        else
        {
            // 캐릭터 정보 요청이 실패하였습니다.
        }
    }
}
