using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to claiming the dia reward of an accomplished last task. Each reply is
/// logged with its return code and debug message. Only on OK is the Body parameter deserialized and
/// passed to the controller, and every other return code stops after the log line.
/// </summary>
public class LastTaskRewardDiaAccomplishedHandler : PhotonOperationHandler {

	GameUIController _controller;

	public LastTaskRewardDiaAccomplishedHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.LastTaskRewardDiaAccomplished; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("LastTaskRewardDiaAccomplishedComplete::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			LastTaskRewardDiaAccomplishedResponseBody body = Body.DeserializeRaw<LastTaskRewardDiaAccomplishedResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseLastTaskRewardDiaAccomplished(body);
		}
	}
}
