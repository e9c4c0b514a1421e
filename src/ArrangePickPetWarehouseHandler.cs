/*
 * Forwards every reply to ResponseArrangePickPetWarehouse, in the same shape as the pet inventory
 * handler: the deserialized body with the return code on Success, or null with the code otherwise.
 * No log line is written.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ArrangePickPetWarehouseHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public ArrangePickPetWarehouseHandler(GameUIController controller) : base(null)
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
        if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            ArrangePickPetWarehouseResponseBody body = Body.DeserializeRaw<ArrangePickPetWarehouseResponseBody>(rawBody);

            // Success is the only case in which the raw body is read and deserialized.
            _controller.ResponseArrangePickPetWarehouse(body, response.ReturnCode);
		}
        else
        {
            _controller.ResponseArrangePickPetWarehouse(null, response.ReturnCode);
        }
	}
}
