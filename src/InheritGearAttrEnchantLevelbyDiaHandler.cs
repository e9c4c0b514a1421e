using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to the bydia variant of the gear attribute enchant level inherit request. It
/// has its own operation code and body type. It still calls the same controller method as the
/// non-bydia handler, so that method receives both body types.
/// </summary>
public class InheritGearAttrEnchantLevelbyDiaHandler : PhotonOperationHandler {

	GameUIController _controller;

	public InheritGearAttrEnchantLevelbyDiaHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.InheritGearAttrEnchantLevelbyDia; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("InheritGearAttrEnchantLevelbyDiaHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			InheritGearAttrEnchantLevelbyDiaResponseBody body = Body.DeserializeRaw<InheritGearAttrEnchantLevelbyDiaResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseInheritGearAttrEnchantLevel(body);
		}else if(response.ReturnCode == (short)ReturnValue.Error_NoRequiredItem) {
			// Missing required item leads to the same TradeExceptionMessage(99) call the non-bydia
			// handler makes.
			_controller.TradeExceptionMessage(99);
		}
	}
}
