/*
 * Handles the server's reply to an own dia pocket use. On return code 0 the payload at parameter
 * key 2 is deserialized and handed to the controller.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class UseOwnDiaPocketHandler : PhotonOperationHandler
{
	/// <summary>
	/// Set once by the constructor. It receives ResponseUseOwnDiaPocket calls and owns the _view
	/// used for toasts.
	/// </summary>
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public UseOwnDiaPocketHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("UseOwnDiaPocketHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Code 101 shows a centered toast with text from the Config table. Other nonzero codes
		// produce no UI response, only the log.
		switch (response.ReturnCode)
		{
		case 0:
			UseOwnDiaPocketResponseBody responseBody = Body.DeserializeRaw<UseOwnDiaPocketResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseUseOwnDiaPocket(responseBody);
			break;
		case 101:
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
			break;
		}
	}
}
