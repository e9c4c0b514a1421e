/*
 * Handles the BeadMakeDozen reply by deserializing its raw body on Success and handing it to the
 * UI controller's ResponseBeadMakeDozen. Any other code is only logged.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class BeadMakeDozenHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public BeadMakeDozenHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.BeadMakeDozen;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("BeadMakeDozenHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// The controller is called only when the server reports Success.
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            BeadMakeDozenResponseBody body = Body.DeserializeRaw<BeadMakeDozenResponseBody>(rawBody);
            _controller.ResponseBeadMakeDozen(body);
		}
	}
}
