/*
 * Handles the reply to the use achieve seal operation. The response body is deserialized before
 * the return code is examined. Success passes the whole body to the UI controller, and
 * HaveNotSealSlot shows a localized toast through the controller's view. Any other code does
 * nothing past the log.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseAchieveSealHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public UseAchieveSealHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseAchieveSeal;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
        Debug.Log("UseAchieveSealHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Deserialization runs for every return code, before the branch below decides what to do
        // with it.
        CommandBody.UseAchieveSealResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseAchieveSealResponseBody>((byte[])response.Parameters[2]);

        if (response.ReturnCode == (int)Result.Success)
		{
            _controller.ResponseUseAchieveSeal(body_deserialized_data);
		}
		else if(response.ReturnCode == (int)Result.HaveNotSealSlot)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
		}
		else
		{
			
		}
	}
}
