/// <summary>
/// Handles the reply to a costume ticket disassemble request with the same branching as the costume
/// disassemble reply. The body from parameter 2 goes to the controller on code 0, codes 101 and 102
/// each show their own localized toast, and any other code shows an "ERROR : " toast with the
/// number.
/// </summary>
public class CostumeTicketDisassembleHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CostumeTicketDisassembleHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CostumeTicketDisassembleHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		ClientCommon.CommandBody.CostumeTicketDisassembleResponseBody costumeTicketDisassembleResponseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CostumeTicketDisassembleResponseBody>((byte[])response.Parameters[(byte)2]);
		if (response.ReturnCode == 0)
		{
			_controller.ResponseCostumeTicketDisassemble(costumeTicketDisassembleResponseBody);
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
			// Example: return code 7 shows the toast "ERROR : 7" at screen center.
			_controller._view.DisplayToastMessage("ERROR : " + response.ReturnCode, 0, ToastPosition.Center);
		}
	}
}
