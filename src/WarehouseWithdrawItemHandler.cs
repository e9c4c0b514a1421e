/*
 * Handles the server's reply to an item withdrawal from the warehouse. The handler mirrors the
 * deposit-item handler's three-way split.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class WarehouseWithdrawItemHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public WarehouseWithdrawItemHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("WarehouseWithdrawItem::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Code 0 passes the deserialized body. Code 101 passes null to the same controller method,
		// which must therefore accept null. Code 102 shows a centered toast from
		// Config.instance.Dic, and any other code is only logged.
		switch (response.ReturnCode)
		{
		case 0:
			WarehouseWithdrawItemResponseBody responseBody = Body.DeserializeRaw<WarehouseWithdrawItemResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseWarehouseWithdrawItem(responseBody);
			break;
		case 101:
			_controller.ResponseWarehouseWithdrawItem(null);
			break;
		case 102:
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
			break;
		}
	}
}
