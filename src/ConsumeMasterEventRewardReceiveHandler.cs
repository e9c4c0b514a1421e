/*
 * Handles the reply to claiming a consume master event reward. OK sends the deserialized body to
 * ReceiveConsumeMasterEventRewardReceive. On error, an invalid category or a sold-out reward shows
 * a toast and closes the new-server popup. A not-achieved or inventory-full result shows a toast
 * and requests the level-up master event info again. Every error then ends with a null call to the
 * controller.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class ConsumeMasterEventRewardReceiveHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public ConsumeMasterEventRewardReceiveHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.CONSUME_MASTER_EVENT_REWARD_RECEIVE;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("ConsumeMasterEventRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			ConsumeMasterEventRewardReceiveResponseBody body = ClientCommon.Body.DeserializeRaw<ConsumeMasterEventRewardReceiveResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
			_controller.ReceiveConsumeMasterEventRewardReceive (body);
			
		} else {
			// Unlisted error codes skip every branch and show no toast.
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
				// Inventory-full is also written to Config.instance.LastestReturnValue, ahead of
				// the toast, where other code can read it.
				Config.instance.LastestReturnValue = ReturnValue.Error_InventoryIsFull;
				_controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_023"] , 0, ToastPosition.Center);
				_controller.SendLevelUpMasterEventInfo ();
			}
			
			// Reached for all error codes, so the controller always learns the outcome, with null
			// marking failure.
			_controller.ReceiveConsumeMasterEventRewardReceive (null);
		}
	}
}
