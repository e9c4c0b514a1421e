using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to the bydia variant of the gear enchant level inherit request. Its
/// operation code and body type are its own, but it calls the same ResponseInheritGearEnchantLevel
/// as the non-bydia handler. That method therefore receives both body types.
/// </summary>
public class InheritGearEnchantLevelbyDiaHandler : PhotonOperationHandler {

	GameUIController _controller;

	public InheritGearEnchantLevelbyDiaHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.InheritGearEnchantLevelbyDia; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("InheritGearEnchantLevelbyDiaHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			InheritGearEnchantLevelbyDiaResponseBody body = Body.DeserializeRaw<InheritGearEnchantLevelbyDiaResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseInheritGearEnchantLevel(body);
		}else if(response.ReturnCode == (short)ReturnValue.Error_NoRequiredItem) {
			// Error_NoRequiredItem gets the same handling as in the non-bydia handler.
			_controller.TradeExceptionMessage(99);
		}
	}
}
