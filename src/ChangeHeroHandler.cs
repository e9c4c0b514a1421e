/*
 * Handles the server's reply to a hero change. On return code 0 it reads parameter 2 as the
 * response body when present. When Tapjoy is enabled, it passes the selected character's details
 * to Tapjoy. It then asks the intro controller for the account's hero info. Any other code is only
 * logged.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

// 8.3.2. 캐릭터 변경 (Change Hero)
public class ChangeHeroHandler : PhotonOperationHandler
{
    public ChangeHeroHandler(IntroController controller) : base(controller) { }

    public override byte Code
    {
        get
        {
			return 0;
        }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("ChangeHeroHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage); 

        if (response.ReturnCode == 0)
        {
            if(response.Parameters[2] != null)
            {
                ChangeHeroResponseBody res = Body.DeserializeRaw<ChangeHeroResponseBody>((byte[])response.Parameters[2]);
            }
            
            // 캐릭터 변경 성공
			if(Config.instance.UseTapjoy()) {
				// The Tapjoy values come from the character held in Config, not from the response
				// body; cohort slots 1 to 3 get VIP level, character id and battle power as
				// strings.
				TapjoyUnity.Tapjoy.SetUserLevel(Config.instance.SelectedPlayCharacter.TotalLevel);
				TapjoyUnity.Tapjoy.SetUserID(Config.instance.SelectedPlayCharacter.CharacterAccountId.ToString());
				TapjoyUnity.Tapjoy.SetUserCohortVariable(1, Config.instance.SelectedPlayCharacter.VIPLevel.ToString());
				TapjoyUnity.Tapjoy.SetUserCohortVariable(2, Config.instance.SelectedPlayCharacter.CharacterId.ToString());
				TapjoyUnity.Tapjoy.SetUserCohortVariable(3, Config.instance.SelectedPlayCharacter.BattlePower.ToString());
			}

            // Turns the base handler's proxy back into IntroController so the next request in the
            // intro flow can be sent.
            IntroController _controller = this.protocolProxy as IntroController; 
            _controller.SendMyAccountHeroInfo();
        }
        else
        {
            // 캐릭터 변경이 실패하였습니다.
        }
    }
}
