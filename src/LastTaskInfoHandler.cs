using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to a last task info request. Each reply is logged. Only an OK reply has its
/// Body parameter deserialized and handed to the controller's ResponseLastTaskInfo, and other codes
/// stop after the log line.
/// </summary>
public class LastTaskInfoHandler : PhotonOperationHandler {

	GameUIController _controller;

	public LastTaskInfoHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.LastTaskInfo; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("LastTaskInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			LastTaskInfoResponseBody body = Body.DeserializeRaw<LastTaskInfoResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseLastTaskInfo (body);
		}else{
			
		}
	}
}
