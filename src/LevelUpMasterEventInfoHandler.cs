using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to a level-up master event info request. Each reply is logged. Only an OK
/// reply has its Body parameter deserialized and passed to the controller's
/// ReceiveLevelUpMasterEventInfo, and other codes stop after the log line.
/// </summary>
public class LevelUpMasterEventInfoHandler : PhotonOperationHandler {

	GameUIController _controller;

	public LevelUpMasterEventInfoHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.LevelUpMasterEventInfo; }
	}
	
	public override void OnHandleResponse(OperationResponse response){

		Debug.Log("LevelUpMasterEventInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			LevelUpMasterEventInfoResponseBody body = Body.DeserializeRaw<LevelUpMasterEventInfoResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ReceiveLevelUpMasterEventInfo(body);
		}
	}
}
