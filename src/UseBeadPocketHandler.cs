/*
 * Handles the reply to the use bead pocket operation. The response body is deserialized up front
 * for any return code. Success passes it to the UI controller's ResponseUseBeadPocket, and
 * HaveNotBeadSlot shows a localized toast through the controller's view. Remaining codes hit an
 * empty branch.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseBeadPocketHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UseBeadPocketHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseBeadPocket;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("UseBeadPocketHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // The body is deserialized regardless of outcome, ahead of the branching below.
        CommandBody.UseBeadPocketResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseBeadPocketResponseBody>((byte[])response.Parameters[2]);

        if (response.ReturnCode == (int)Result.Success)
		{
            _controller.ResponseUseBeadPocket(body_deserialized_data);
		}
		else if(response.ReturnCode == (int)Result.HaveNotBeadSlot)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
		}
		else
		{
		}
	}
}
