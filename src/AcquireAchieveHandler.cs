/*
 * Turns the server's reply to the AcquireAchieve operation into a typed body and hands it to the
 * game UI controller. Only a Success return code is acted on; any other code is just written to
 * the log.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AcquireAchieveHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public AcquireAchieveHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AcquireAchieve;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AcquireAchieveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// The raw body is read and deserialized only on Success, so failure replies never reach
		// the controller.
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
			byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			AcquireAchieveResponseBody body = Body.DeserializeRaw<AcquireAchieveResponseBody>(rawBody);
			_controller.ResponseAcquireAchieve(body);
		}
	}
}
