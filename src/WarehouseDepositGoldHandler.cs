/*
 * Handles the server's reply to a gold deposit into the warehouse. On return code 0 the payload at
 * parameter key 2 is deserialized and handed to ResponseWarehouseDepositGold.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class WarehouseDepositGoldHandler : PhotonOperationHandler
{
	/// <summary>
	/// Controller set once by the constructor. It receives the decoded deposit result and exposes
	/// _view for toasts.
	/// </summary>
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public WarehouseDepositGoldHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("WarehouseDepositGoldHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Code 101 shows a centered toast from the Config.instance.Dic table. Any other nonzero
		// code is only logged.
		switch (response.ReturnCode)
		{
		case 0:
			WarehouseDepositGoldResponseBody responseBody = Body.DeserializeRaw<WarehouseDepositGoldResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseWarehouseDepositGold(responseBody);
			break;
		case 101:
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
			break;
		}
	}
}
