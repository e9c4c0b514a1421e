using UnityEngine;
using ExitGames.Client.Photon;
using LitJson;
using ClientCommon.CommandBody;
using ClientCommon;

/// <summary>
/// Processes the reply to an HP potion setting request. Each reply is logged. On OK the Body
/// parameter is deserialized and the controller's ResponsePotionSetting is called without
/// arguments, and other codes stop after the log.
/// </summary>
public class HpPotionSettingHandler : PhotonOperationHandler {
	
	GameUIController _controller;
	public HpPotionSettingHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.HPPotionSetting; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("HpPotionSettingHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			HpPotionSettingResponseBody body = Body.DeserializeRaw<HpPotionSettingResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponsePotionSetting();
		}
		
	}
}
