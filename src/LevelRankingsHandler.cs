using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to a level ranking request. Each reply is logged with its return code and
/// debug message. Only an OK reply is deserialized from the Body parameter and handed to the
/// controller.
/// </summary>
public class LevelRankingsHandler : PhotonOperationHandler {

	GameUIController _controller;

	public LevelRankingsHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.LevelRankings; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("LevelRankingsHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if(response.ReturnCode == (short)ReturnValue.OK){
			LevelRankingsResponseBody body = Body.DeserializeRaw<LevelRankingsResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseLevelRankings (body);
		}else{

		}
	}
}
