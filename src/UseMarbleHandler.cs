/*
 * Handles the server's reply to a marble use. On return code 0 the body at parameter key 2 is
 * passed to ResponseUseMarble.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class UseMarbleHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public UseMarbleHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("UseMarbleHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Code 101 shows a centered toast whose text comes from the Config.instance.Dic lookup.
		// Every code other than 0 and 101 leaves only the debug log behind.
		switch (response.ReturnCode)
		{
		case 0:
			UseMarbleResponseBody responseBody = Body.DeserializeRaw<UseMarbleResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseUseMarble(responseBody);
			break;
		case 101:
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
			break;
		}
	}
}
