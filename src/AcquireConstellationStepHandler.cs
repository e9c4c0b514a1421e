/*
 * Receives the AcquireConstellationStep reply and, when the return code is Success, deserializes
 * its raw byte body into an AcquireConstellationStepResponseBody and forwards it to the UI
 * controller. Failure codes produce only the log line and leave client state unchanged.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AcquireConstellationStepHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public AcquireConstellationStepHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AcquireConstellationStep;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AcquireConstellationStepHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
			// The raw body sits under the RawBody parameter key and is cast straight to a byte
			// array.
			byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			AcquireConstellationStepResponseBody body = Body.DeserializeRaw<AcquireConstellationStepResponseBody>(rawBody);

			_controller.ResponseAcquireConstellationStep(body);
		}
	}
}
