/*
 * Processes the reply to a guild member list request. After logging, OK deserializes the Body
 * parameter and forwards it to the controller. A no-guild code calls GuildException, the same call
 * the guild product list handler makes, and other codes stop after the log.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class GuildRequestGuildMemberListHandler : PhotonOperationHandler {

	GameUIController _controller;

	public GuildRequestGuildMemberListHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.GuildRequestGuildMemberList; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("GuildRequestGuildMemberListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			GuildRequestGuildMemberListResponseBody body = Body.DeserializeRaw<GuildRequestGuildMemberListResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseGuildRequestGuildMemberList (body);
		}else if(response.ReturnCode == (short)ReturnValue.Error_NoBelongGuild) {
			_controller.GuildException();
		}
	}
}
