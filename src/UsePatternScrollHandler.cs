/*
 * Handles the server's reply to a pattern scroll use. It is the only handler here with a default
 * branch, so every return code gives the player either a result or a toast.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class UsePatternScrollHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public UsePatternScrollHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("UsePatternScrollHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Code 0 passes the payload at key 2 to the controller. Code 101 shows the Config table
		// toast. Any other code falls to default, which shows the raw code; for example, return
		// code 105 shows "ERROR:105" centered.
		switch (response.ReturnCode)
		{
		case 0:
			UsePatternScrollResponseBody responseBody = Body.DeserializeRaw<UsePatternScrollResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseUsePatternScroll(responseBody);
			break;
		case 101:
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
			break;
		default:
			_controller._view.DisplayToastMessage("ERROR:" + response.ReturnCode, 0, ToastPosition.Center);
			break;
		}
	}
}
