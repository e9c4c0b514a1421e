using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

/// <summary>
/// Processes the reply to claiming a level-up master event entry reward. OK passes the deserialized
/// body to ReceiveLevelUpMasterEventEntryRewardReceive. Any other code first runs a code-specific
/// reaction: a toast followed either by closing the new-server popup or by re-sending the event
/// info request. After that reaction, that same receive method is called with null.
/// </summary>
public class LevelUpMasterEventEntryRewardReceiveHandler : PhotonOperationHandler {

	GameUIController _controller;

	public LevelUpMasterEventEntryRewardReceiveHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.LevelUpMasterEventEntryRewardReceive; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		
		Debug.Log("LevelUpMasterEventEntryRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if(response.ReturnCode == (short)ReturnValue.OK){
			LevelUpMasterEventEntryRewardReceiveResponseBody body = Body.DeserializeRaw<LevelUpMasterEventEntryRewardReceiveResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ReceiveLevelUpMasterEventEntryRewardReceive(body);
		} else {

			// The first two branches close the new-server popup after their toast, while the last
			// two keep it open and call SendLevelUpMasterEventInfo instead.
			if(response.ReturnCode == (short)ReturnValue.Error_NotconditionReward)
			{
				_controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_025"], 0, ToastPosition.Center);
				_controller._view.CloseNewServerPopup();
			}
			else if(response.ReturnCode == (short)ReturnValue.Error_NoBelongGuild)
			{
				_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
				_controller._view.CloseNewServerPopup();
			}
			else if(response.ReturnCode == (short)ReturnValue.Error_DoneReward)
			{
				_controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_024"], 0, ToastPosition.Center);
				
				// Here the popup stays open, and SendLevelUpMasterEventInfo runs after the toast.
				_controller.SendLevelUpMasterEventInfo();
			}
			else if(response.ReturnCode == (short)ReturnValue.Error_InventoryIsFull)
			{
				// This code is stored on the shared Config instance before the toast and the info
				// request run. It is the only branch here that writes LastestReturnValue.
				Config.instance.LastestReturnValue = ReturnValue.Error_InventoryIsFull;
				_controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_023"], 0, ToastPosition.Center);
				
				_controller.SendLevelUpMasterEventInfo();
			}

			// This runs for every non-OK code, including codes no branch above matches. So the
			// receive method gets null after any toast or popup change, and on an unmatched code
			// it gets null with nothing shown.
			_controller.ReceiveLevelUpMasterEventEntryRewardReceive(null);
		}
	}
}
