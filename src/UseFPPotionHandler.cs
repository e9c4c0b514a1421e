/*
 * Handles the reply to the use FP potion operation, whose operation code is
 * OperationCode.UseFpPotion. The body is deserialized first. Success passes it to the UI
 * controller. HaveNotFpPotionSlot shows a localized toast through the controller's view. Other
 * codes are only logged.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseFPPotionHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UseFPPotionHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseFpPotion;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("UseFPPotionHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Deserialization is done up front for any return code, before the branches below.
        CommandBody.UseFPPotionResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseFPPotionResponseBody>((byte[])response.Parameters[ 2 ]);

        if( response.ReturnCode == (int)Result.Success)
        {
			_controller.ResponseUseFPPotion(body_deserialized_data);
		}
        else if( response.ReturnCode == (int)Result.HaveNotFpPotionSlot)
        {
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
        }
	}
}
