/*
 * Handles the server's reply to a unique gear ticket use. A zero return code deserializes the
 * payload at parameter key 2 and passes it to the controller.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class UseUniqueGearTicketHandler : PhotonOperationHandler
{
	/// <summary>
	/// Set once in the constructor. It receives ResponseUseUniqueGearTicket calls and gives access
	/// to the view that shows toasts.
	/// </summary>
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public UseUniqueGearTicketHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("UseUniqueGearTicketHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Code 101 shows a centered toast from the Config text table. Codes other than 0 and 101
		// are only logged.
		switch (response.ReturnCode)
		{
		case 0:
			UseUniqueGearTicketResponseBody responseBody = Body.DeserializeRaw<UseUniqueGearTicketResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseUseUniqueGearTicket(responseBody);
			break;
		case 101:
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
			break;
		}
	}
}
