/*
 * Handles the ArenaUnOwnDiaPraise reply in the same way as the gold praise handler: on Success the
 * body is deserialized and passed to ResponseArenaUnOwnDiaPraise, otherwise only the log is
 * written.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ArenaUnOwnDiaPraiseHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public ArenaUnOwnDiaPraiseHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.ArenaUnOwnDiaPraise;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("ArenaUnOwnDiaPraiseHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
			byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			ArenaUnOwnDiaPraiseResponseBody body = Body.DeserializeRaw<ArenaUnOwnDiaPraiseResponseBody>(rawBody);
			// The whole deserialized body goes to the controller, which applies it to the view.
			_controller.ResponseArenaUnOwnDiaPraise(body);
		}
	}
}
