/*
 * Delivers the ArenaInfo reply to GameUIController.ResponseArenaInfo once its raw body is
 * deserialized. Only the Success code is handled; other codes end at the log line.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ArenaInfoHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public ArenaInfoHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.ArenaInfo;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("ArenaInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
			byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			ArenaInfoResponseBody body = Body.DeserializeRaw<ArenaInfoResponseBody>(rawBody);
			_controller.ResponseArenaInfo(body);
		}
	}
}
