/*
 * Handles the server's reply to an item deposit into the warehouse. The handler has three
 * outcomes: the payload, a null payload, or a toast.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class WarehouseDepositItemHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public WarehouseDepositItemHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("WarehouseDepositItemHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Code 0 passes the deserialized body. Code 101 calls the same controller method with
		// null, so ResponseWarehouseDepositItem must handle a null body. Code 102 shows the Config
		// table toast, and other codes are only logged.
		switch (response.ReturnCode)
		{
		case 0:
		{
			WarehouseDepositItemResponseBody responseBody = Body.DeserializeRaw<WarehouseDepositItemResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseWarehouseDepositItem(responseBody);
			break;
		}
		case 101:
			_controller.ResponseWarehouseDepositItem(null);
			break;
		case 102:
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
			break;
		}
	}
}
