/*
 * Forwards a successful ArenaGoldPraise reply, deserialized from its raw body, to the UI
 * controller's ResponseArenaGoldPraise. Non-Success replies are logged and dropped, so the
 * controller learns nothing of them.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ArenaGoldPraiseHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public ArenaGoldPraiseHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.ArenaGoldPraise;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("ArenaGoldPraiseHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
			// The cast expects the RawBody entry to hold a byte array.
			byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			ArenaGoldPraiseResponseBody body = Body.DeserializeRaw<ArenaGoldPraiseResponseBody>(rawBody);
			_controller.ResponseArenaGoldPraise(body);
		}
	}
}
