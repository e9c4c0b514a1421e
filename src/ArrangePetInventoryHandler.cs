/*
 * Reports every ArrangePetInventory reply to the UI controller, with no log line: Success passes
 * the deserialized body plus the return code, and any other code passes null plus the code, so
 * failures reach the controller too.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ArrangePetInventoryHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public ArrangePetInventoryHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.ArrangePetInventory;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
        if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            ArrangePetInventoryResponseBody body = Body.DeserializeRaw<ArrangePetInventoryResponseBody>(rawBody);

			_controller.ResponseArrangePetInventory(body, response.ReturnCode);
		}
        else
        {
            // No body is read on failure; null stands in for it next to the real return code.
            _controller.ResponseArrangePetInventory(null, response.ReturnCode);
        }
	}
}
