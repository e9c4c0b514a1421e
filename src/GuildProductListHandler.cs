/*
 * Processes the reply to a guild product list request. After logging, an OK reply's Body parameter
 * is deserialized and handed to the controller, a no-guild code runs the controller's
 * GuildException, and any other code stops after the log.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class GuildProductListHandler : PhotonOperationHandler {

	GameUIController _controller;

	public GuildProductListHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.GuildProductList; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("GuildProductListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			GuildProductListResponseBody body = Body.DeserializeRaw<GuildProductListResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseGuildProductList (body);
		}else if(response.ReturnCode == (short)ReturnValue.Error_NoBelongGuild) {
			// The guild member list handler makes this same call for this code.
			_controller.GuildException ();
		}
	}
}
