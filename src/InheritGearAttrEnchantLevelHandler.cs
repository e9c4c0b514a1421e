using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to a gear attribute enchant level inherit request. Each reply is logged. OK
/// sends the deserialized body to the controller, a missing required item calls
/// TradeExceptionMessage with 99, and other codes stop after the log line.
/// </summary>
public class InheritGearAttrEnchantLevelHandler : PhotonOperationHandler {

	GameUIController _controller;

	public InheritGearAttrEnchantLevelHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.InheritGearAttrEnchantLevel; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("InheritGearAttrEnchantLevelHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			InheritGearAttrEnchantLevelResponseBody body = Body.DeserializeRaw<InheritGearAttrEnchantLevelResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseInheritGearAttrEnchantLevel(body);
		}else if(response.ReturnCode == (short)ReturnValue.Error_NoRequiredItem) {
			// The bydia and enchant level inherit handlers pass this same value for their failure
			// code.
			_controller.TradeExceptionMessage(99);
		}
	}
}
