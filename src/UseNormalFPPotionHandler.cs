/*
 * Handles the server's reply to a normal FP potion use. Success, meaning code 0, deserializes the
 * payload at parameter key 2 and gives it to the controller.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class UseNormalFPPotionHandler : PhotonOperationHandler
{
	/// <summary>
	/// Holds the controller that receives the response and supplies _view for toasts. It is
	/// assigned once in the constructor.
	/// </summary>
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public UseNormalFPPotionHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("UseNormalFPPotionHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Code 101 shows a centered toast from the Config text table. Other nonzero codes are only
		// logged, and the controller method is never called for them.
		switch (response.ReturnCode)
		{
		case 0:
			UseNormalFPPotionResponseBody responseBody = Body.DeserializeRaw<UseNormalFPPotionResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseUseNormalFPPotion(responseBody);
			break;
		case 101:
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
			break;
		}
	}
}
