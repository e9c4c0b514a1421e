using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to claiming the gold reward of an accomplished last task. Each reply is
/// logged. OK forwards the deserialized body to the controller. A no-guild code shows the
/// A22_TXT_039 toast, and any other return code ends after the log.
/// </summary>
public class LastTaskRewardGoldAccomplishedHandler : PhotonOperationHandler {

	GameUIController _controller;

	public LastTaskRewardGoldAccomplishedHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.LastTaskRewardGoldAccomplished; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("LastTaskRewardGoldAccomplishedComplete::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			LastTaskRewardGoldAccomplishedResponseBody body = Body.DeserializeRaw<LastTaskRewardGoldAccomplishedResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseLastTaskRewardGoldAccomplished(body);
		} else if (response.ReturnCode == (short)ReturnValue.Error_NoBelongGuild) {
			// This is the same toast the guild product buy and gear identify handlers show for
			// this code.
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0 ,ToastPosition.Center);
		} 
	}
}
