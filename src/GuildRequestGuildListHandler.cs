/*
 * Processes the reply to a guild list request. The return code and debug message are always
 * logged. Only an OK reply has its Body parameter deserialized and forwarded to the controller,
 * and other codes stop after the log.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class GuildRequestGuildListHandler : PhotonOperationHandler {

	GameUIController _controller;
	
	public GuildRequestGuildListHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.GuildRequestGuildList; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("GuildRequestGuildListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			GuildRequestGuildListResponseBody body = Body.DeserializeRaw<GuildRequestGuildListResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseGuildRequestGuildList (body);
		}else{
			
		}
	}
}
