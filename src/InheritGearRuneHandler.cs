using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to a gear rune inherit request. Each reply is logged. OK passes the
/// deserialized body to the controller, and Failure_HasNoMoney calls TradeExceptionMessage with 99.
/// Other codes stop after the log.
/// </summary>
public class InheritGearRuneHandler : PhotonOperationHandler {

	GameUIController _controller;

	public InheritGearRuneHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.InheritGearRune; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("InheritGearRuneHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			InheritGearRuneResponseBody body = Body.DeserializeRaw<InheritGearRuneResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseInheritGearRune(body);
		}else if(response.ReturnCode == (short)ReturnValue.Failure_HasNoMoney) {
			// The value matches the one the enchant inherit handlers pass, though here it follows
			// a different return code.
			_controller.TradeExceptionMessage(99);
		}
	}
}
