/*
 * Passes a successful AcquireFame reply, deserialized from its raw body, to
 * GameUIController.ResponseAcquireFame. Every non-Success return code stops after logging.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AcquireFameHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public AcquireFameHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	/// <summary>
	/// Reports the operation code whose responses this handler processes.
	/// </summary>
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AcquireFame;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AcquireFameHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
			byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			AcquireFameResponseBody body = Body.DeserializeRaw<AcquireFameResponseBody>(rawBody);
			_controller.ResponseAcquireFame(body);
		}
	}
}
