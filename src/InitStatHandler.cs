using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to a stat initialization request. Each reply is logged. On OK the
/// controller's UpdateCharacterStats receives six fields taken one by one from the body, and any
/// other code stops after the log.
/// </summary>
public class InitStatHandler : PhotonOperationHandler {

	GameUIController _controller;

	public InitStatHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.InitStat; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("InitStatHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			InitStatResponseBody body = Body.DeserializeRaw<InitStatResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			// The argument order is strength, agility, stamina, intelligence, statPoint, then dia,
			// and it must match the UpdateCharacterStats parameter order.
			_controller.UpdateCharacterStats(body.statStrength, body.statAgility, body.statStamina, body.statIntelligence, body.statPoint,body.dia);
		}else {

		}
	}
}
