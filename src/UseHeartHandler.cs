/*
 * Handles the server's reply to a heart use. On return code 0 the payload at parameter key 2 is
 * deserialized and handed to GameUIController.ResponseUseHeart.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class UseHeartHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public UseHeartHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("UseHeartHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Only codes 0 and 101 act. Code 101 shows a centered toast whose text comes from the
		// Config.instance.Dic table. Any other code is only logged.
		switch (response.ReturnCode)
		{
		case 0:
			UseHeartResponseBody responseBody = Body.DeserializeRaw<UseHeartResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseUseHeart(responseBody);
			break;
		case 101:
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
			break;
		}
	}
}
