/*
 * Handles the server's reply to a star essence pocket use. On return code 0 the payload at
 * parameter key 2 is deserialized and passed to ResponseUseStarEssensePocket.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class UseStarEssensePocketHandler : PhotonOperationHandler
{
	/// <summary>
	/// Controller assigned once in the constructor. It receives the decoded body and exposes _view
	/// for toasts.
	/// </summary>
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public UseStarEssensePocketHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("UseStarEssensePocketHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Code 101 shows a centered toast from Config.instance.Dic. Any other nonzero code is
		// logged and otherwise ignored.
		switch (response.ReturnCode)
		{
		case 0:
		{
			UseStarEssensePocketResponseBody responseBody = Body.DeserializeRaw<UseStarEssensePocketResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseUseStarEssensePocket(responseBody);
			break;
		}
		case 101:
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
			break;
		}
	}
}
