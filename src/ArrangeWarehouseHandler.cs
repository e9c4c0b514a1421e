/*
 * Handles the ArrangeWarehouse reply: a Success code leads to deserializing the raw body and
 * calling ResponseArrangeWarehouse on the UI controller. Other codes are written to the log and
 * otherwise ignored.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ArrangeWarehouseHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public ArrangeWarehouseHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.ArrangeWarehouse;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("WarehouseWithdrawItem::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
			// Read only after the Success check, so failure replies need not carry a body.
			byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			ArrangeWarehouseResponseBody body = Body.DeserializeRaw<ArrangeWarehouseResponseBody>(rawBody);
			_controller.ResponseArrangeWarehouse(body);
		}
	}
}
