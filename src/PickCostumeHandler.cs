/*
 * On OK the decoded body goes to ResponsePickCostume. Every non-OK code ends in a centered toast
 * whose text is looked up in Config.instance.Dic, so the controller's response method runs only on
 * success.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

/// <summary>
/// Handles the reply to drawing a costume; two known failures become toast messages from the text
/// dictionary, any other failure the general one.
/// </summary>
public class PickCostumeHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PickCostumeHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}
	
	public override byte Code
	{
		get { return Operations.PickCostume; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("PickCostumeHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage );

		if (response.ReturnCode == (short) OperationReturnCode.OK) //성공
		{
			PickCostumeResponseBody pickPetBody = Body.DeserializeRaw<PickCostumeResponseBody>((byte[]) response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePickCostume(pickPetBody);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.YourCoordinateConditionDoesNotAccord)
		{
			// The toast skips the controller's own methods and goes straight to its _view field.
			_controller._view.DisplayToastMessage(Config.instance.Dic["A21_TXT_061"], 0, ToastPosition.Center);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.RefundedPetFairy)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A28_TXT_139"], 0, ToastPosition.Center);
		}
		else
		{
			// This fallback key is the same one PickPetHandler shows for its coordinate condition
			// failure.
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		}
	}
}
