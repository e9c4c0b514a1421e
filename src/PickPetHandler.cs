/*
 * Handles the reply to drawing a pet. OK passes the decoded body and the return code to
 * ResponsePickPet, and a coordinate condition failure shows a centered toast instead. Every other
 * code calls ResponsePickPet with a null body.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PickPetHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PickPetHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}
	
	public override byte Code
	{
		get { return Operations.PickPet; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("PickPetHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage );

		if (response.ReturnCode == (short) OperationReturnCode.OK) //성공
		{
			PickPetResponseBody pickPetBody = Body.DeserializeRaw<PickPetResponseBody>((byte[]) response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePickPet(pickPetBody, response.ReturnCode);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.YourCoordinateConditionDoesNotAccord)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		}
		else
		{
			// Here the controller receives null along with the failing return code, so
			// ResponsePickPet must handle a null body.
			_controller.ResponsePickPet(null, response.ReturnCode);
		}
	}
}
