/*
 * Processes the reply to a request for the list of users applying to a guild. Each reply is
 * logged. Only an OK reply is deserialized from the Body parameter and handed to the controller,
 * and every other return code stops after the log line.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class GuildRequestApplyUserListHandler : PhotonOperationHandler {

	GameUIController _controller;

	public GuildRequestApplyUserListHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.GuildRequestApplyUserList; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("GuildRequestApplyUserListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			GuildRequestApplyUserListResponseBody body = Body.DeserializeRaw<GuildRequestApplyUserListResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseGuildRequestApplyUserList (body);
		}else{
			
		}
	}
}
