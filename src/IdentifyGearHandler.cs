using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to a gear identify request. Each reply is logged. OK passes the deserialized
/// body to the controller, and a no-guild code shows a toast with the A22_TXT_039 text from
/// Config.instance.Dic. Any other code does nothing more.
/// </summary>
public class IdentifyGearHandler : PhotonOperationHandler {

	GameUIController _controller;

	public IdentifyGearHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.IdentifyGear; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("IdentifyGearHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			IdentifyGearResponseBody body = Body.DeserializeRaw<IdentifyGearResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseIdentifyGear(body);
		}else if(response.ReturnCode == (short)ReturnValue.Error_NoBelongGuild) {
			// Uses the same toast call and text key as the guild product buy handler for this
			// code.
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0 ,ToastPosition.Center);
		}else {

		}
	}
}
