using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to claiming a level-up package event 3 reward. It follows the same steps as
/// the event 2 handler but with its own operation code, body type and controller method. Failures
/// may close the special event popup and then pass null, and loading is switched off at the end.
/// </summary>
public class LevelUpPackageEvent3RewardReceiveHandler : PhotonOperationHandler {

	GameUIController _controller;

	public LevelUpPackageEvent3RewardReceiveHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.LevelUpPackageEvent3RewardReceive; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		
		Debug.Log("LevelUpPackageEvent3RewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			LevelUpPackageEvent3RewardReceiveResponseBody body = Body.DeserializeRaw<LevelUpPackageEvent3RewardReceiveResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ReceiveLevelUpPackageEvent3RewardReceive(body);
		} else {

			// Error_NotconditionReward only closes the popup. The other three matched codes show
			// an alert first, and the last two share the A35_TXT_050 text key.
			if(response.ReturnCode == (short)ReturnValue.Error_NotconditionReward)
			{
				_controller._view.CloseSpecialEventPopup();
			}
			else if(response.ReturnCode == (short)ReturnValue.Error_DoneReward)
			{
				_controller._view.Alert(Config.instance.Dic["A35_TXT_051"], Config.instance.Dic["A03_BTN_011"]);
				_controller._view.CloseSpecialEventPopup();
			}
			else if(response.ReturnCode == (short)ReturnValue.Error_ThisIsNotEventPeriod)
			{
				_controller._view.Alert(Config.instance.Dic["A35_TXT_050"], Config.instance.Dic["A03_BTN_011"]);
				_controller._view.CloseSpecialEventPopup();
			}
			else if(response.ReturnCode == (short)ReturnValue.Error_EventConditionEmpty)
			{
				_controller._view.Alert(Config.instance.Dic["A35_TXT_050"], Config.instance.Dic["A03_BTN_011"]);
				_controller._view.CloseSpecialEventPopup();
			}

			// This runs for every non-OK code, including unmatched ones. For those, the popup is
			// left open and only null reaches the controller.
			_controller.ReceiveLevelUpPackageEvent3RewardReceive(null);
		}

		// This is outside the if/else, so the loading state is cleared whether the claim succeeded
		// or failed.
		_controller._view.SetLoading(false, true);
	}
}
