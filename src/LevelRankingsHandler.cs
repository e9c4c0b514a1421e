using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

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

		// Deserialized before the return code is checked, so every reply must carry a Body
		// parameter.
		LevelRankingsResponseBody body = Body.DeserializeRaw<LevelRankingsResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			_controller.ResponseLevelRankings (body);
		}else{

		}
	}
}
