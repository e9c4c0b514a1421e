using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to a gear enchant level inherit request. Each reply is logged. OK passes the
/// deserialized body to ResponseInheritGearEnchantLevel, Error_NoRequiredItem calls
/// TradeExceptionMessage with 99, and other codes stop after logging.
/// </summary>
public class InheritGearEnchantLevelHandler : PhotonOperationHandler {

	GameUIController _controller;

	public InheritGearEnchantLevelHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.InheritGearEnchantLevel; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("InheritGearEnchantLevelHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			InheritGearEnchantLevelResponseBody body = Body.DeserializeRaw<InheritGearEnchantLevelResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseInheritGearEnchantLevel(body);
		}else if(response.ReturnCode == (short)ReturnValue.Error_NoRequiredItem) {
			// This is the same value the attribute inherit handlers pass for this code.
			_controller.TradeExceptionMessage(99);
		}
	}
}
