/*
 * Processes the reply to a search for guilds by name. Each reply is logged. Only an OK reply has
 * its Body parameter deserialized and handed to the controller, and any other return code leads to
 * no further action.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class GuildSearchByNameHandler : PhotonOperationHandler {

	GameUIController _controller;

	public GuildSearchByNameHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.GuildSearchByName; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("GuildSearchByNameHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			GuildSearchByNameResponseBody body = Body.DeserializeRaw<GuildSearchByNameResponseBody>((byte[])response.Parameters[ParameterKey.Body]);

			_controller.ResponseGuildSearchByName (body);
		}else{
			
		}
	}
}
