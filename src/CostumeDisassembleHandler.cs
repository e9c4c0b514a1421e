/// <summary>
/// Handles the server's reply to a costume disassemble request for the game UI controller. The
/// reply body in parameter 2 is read before the return code is checked. Code 0 passes that body to
/// the controller, codes 101 and 102 each show a localized toast, and any other code shows a raw
/// error toast.
/// </summary>
public class CostumeDisassembleHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CostumeDisassembleHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CostumeDisassembleHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Deserialized for every reply, whatever the return code, though only the success branch
		// uses it.
		ClientCommon.CommandBody.CostumeDisassembleResponseBody costumeDisassembleResponseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CostumeDisassembleResponseBody>((byte[])response.Parameters[(byte)2]);
		if (response.ReturnCode == 0)
		{
			_controller.ResponseCostumeDisassemble(costumeDisassembleResponseBody);
		}
		else if (response.ReturnCode == 101)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		}
		else if (response.ReturnCode == 102)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A03_TXT_408"], 0, ToastPosition.Center);
		}
		else
		{
			_controller._view.DisplayToastMessage("ERROR : " + response.ReturnCode, 0, ToastPosition.Center);
		}
	}
}
