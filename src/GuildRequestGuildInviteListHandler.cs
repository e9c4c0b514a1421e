/*
 * Processes the reply to a guild invite list request. Each reply is logged, and only on OK is the
 * Body parameter deserialized and passed to the controller's ResponseGuildRequestGuildinviteList.
 * Any other return code produces nothing beyond the log line.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class GuildRequestGuildInviteListHandler : PhotonOperationHandler {

	GameUIController _controller;

	public GuildRequestGuildInviteListHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.GuildRequestGuildInviteList; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("GuildRequestGuildInviteListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			GuildRequestGuildInviteListResponseBody body = Body.DeserializeRaw<GuildRequestGuildInviteListResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseGuildRequestGuildinviteList (body);
		}else{
			
		}
	}
}
