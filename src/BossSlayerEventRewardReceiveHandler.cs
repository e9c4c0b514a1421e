/*
 * Handles the reply to claiming a boss slayer event reward. An OK reply is deserialized and passed
 * to ReceiveBossSlayerEventRewardReceive. On error, four return codes each show their own toast
 * from Config.instance.Dic. Two of them also close the new-server popup, and the other two request
 * the level-up master event info again. Whatever the error, the controller is then called with
 * null.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class BossSlayerEventRewardReceiveHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public BossSlayerEventRewardReceiveHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.BOSS_SLAYER_EVENT_REWARD_RECEIVE;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("BossSlayerEventRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			BossSlayerEventRewardReceiveResponseBody body = ClientCommon.Body.DeserializeRaw<BossSlayerEventRewardReceiveResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
			_controller.ReceiveBossSlayerEventRewardReceive (body);
			
		} else {
			// Any other error code shows nothing here and falls straight through to the null call
			// below.
			if ((short)ReturnValue.Error_EventCategoryIsInvalid == response.ReturnCode) {
				_controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_025"] , 0, ToastPosition.Center);
				_controller._view.CloseNewServerPopup();
			} else if ((short)ReturnValue.Error_IsSoldOut == response.ReturnCode) {
				_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"] , 0, ToastPosition.Center);
				_controller._view.CloseNewServerPopup();
			} else if((short)ReturnValue.Error_IsNotAchieved == response.ReturnCode) {
				_controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_024"] , 0, ToastPosition.Center);
				_controller.SendLevelUpMasterEventInfo ();
			} else if((short)ReturnValue.Error_InventoryIsFull == response.ReturnCode) {
				// Records the inventory-full result in Config.instance.LastestReturnValue before
				// the toast, where other code can read it.
				Config.instance.LastestReturnValue = ReturnValue.Error_InventoryIsFull;
				_controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_023"] , 0, ToastPosition.Center);
				_controller.SendLevelUpMasterEventInfo ();
			}
			
			// Runs for every error code, matched or not, after any toast and follow-up request
			// above; null marks the failed claim.
			_controller.ReceiveBossSlayerEventRewardReceive (null);
		}
	}
}
