/*
 * Handles the BeadMakeStepChange reply: a Success code leads to deserializing the raw body and
 * calling ResponseBeadMakeStepChange on the UI controller. Other codes are logged and dropped.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class BeadMakeStepChangeHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public BeadMakeStepChangeHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.BeadMakeStepChange;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("BeadMakeStepChangeHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Only Success is acted on; the body is read from the RawBody parameter inside this
		// branch.
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            BeadMakeStepChangeResponseBody body = Body.DeserializeRaw<BeadMakeStepChangeResponseBody>(rawBody);
			_controller.ResponseBeadMakeStepChange(body);
		}
	}
}
