/*
 * Passes a successful BeadEnchant reply, deserialized from its raw body, to the UI controller's
 * ResponseBeadEnchant. Other return codes end after the log line.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class BeadEnchantHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public BeadEnchantHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.BeadEnchant;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("BeadEnchantHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Only Success is handled; the controller gets no call for any other code.
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            BeadEnchantResponseBody body = Body.DeserializeRaw<BeadEnchantResponseBody>(rawBody);
			_controller.ResponseBeadEnchant(body);
		}
	}
}
