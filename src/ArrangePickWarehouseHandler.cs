/*
 * Deserializes a successful ArrangePickWarehouse reply and passes the body to the UI controller's
 * ResponseArrangePickWarehouse. Unlike the pet warehouse handler, failures are not forwarded; they
 * only appear in the log.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ArrangePickWarehouseHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public ArrangePickWarehouseHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.ArrangePickWarehouse;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("arrangePickWarehouse::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        
        if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            ArrangePickWarehouseResponseBody body = Body.DeserializeRaw<ArrangePickWarehouseResponseBody>(rawBody);
			_controller.ResponseArrangePickWarehouse(body);
		}
	}
}
