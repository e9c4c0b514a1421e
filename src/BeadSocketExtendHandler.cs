/*
 * Handles the BeadSocketExtend reply. On Success the raw body is deserialized, but only its dia
 * field is handed to the UI controller's ResponseBeadSocketExtend. Other codes are only logged.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class BeadSocketExtendHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public BeadSocketExtendHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.BeadSocketExtend;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("BeadSocketExtendHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            BeadSocketExtendResponseBody body = Body.DeserializeRaw<BeadSocketExtendResponseBody>(rawBody);
			// Just the dia value is passed, so any other body fields are dropped here.
			_controller.ResponseBeadSocketExtend(body.dia);
		}
	}
}
