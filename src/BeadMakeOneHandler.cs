/*
 * Forwards a successful BeadMakeOne reply, deserialized from its raw body, to ResponseBeadMakeOne
 * on the UI controller. Non-Success codes reach only the log.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class BeadMakeOneHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public BeadMakeOneHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.BeadMakeOne;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("BeadMakeOneHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Failure replies are not deserialized and never reach the controller.
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            BeadMakeOneResponseBody body = Body.DeserializeRaw<BeadMakeOneResponseBody>(rawBody);
			_controller.ResponseBeadMakeOne(body);
		}
	}
}
