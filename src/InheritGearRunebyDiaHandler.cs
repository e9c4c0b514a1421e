using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to the bydia variant of the gear rune inherit request. It has its own
/// operation code and body type but forwards to the same ResponseInheritGearRune as the non-bydia
/// handler. Failure_HasNoMoney triggers TradeExceptionMessage(99).
/// </summary>
public class InheritGearRunebyDiaHandler : PhotonOperationHandler {

	GameUIController _controller;

	public InheritGearRunebyDiaHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.InheritGearRunebyDia; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("InheritGearRunebyDiaHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			InheritGearRunebyDiaResponseBody body = Body.DeserializeRaw<InheritGearRunebyDiaResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseInheritGearRune(body);
		}else if(response.ReturnCode == (short)ReturnValue.Failure_HasNoMoney) {
			// This handling is the same as the non-bydia rune handler's for this code.
			_controller.TradeExceptionMessage(99);
		}
	}
}
