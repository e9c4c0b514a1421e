/*
 * Handles the reply to claiming a continuous-charge reward. OK passes the deserialized body to
 * ReceiveContinuationChargeRewardReceive. On error, the sold-out and full-inventory codes each
 * show a toast, and every error then calls the same method with null. Unlike the master event
 * reward handlers, it closes no popup, requests no info again and records no LastestReturnValue.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class ContinuationChargeRewardReceiveHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public ContinuationChargeRewardReceiveHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.CONTINUATION_CHARGE_REWARD_RECEIVE;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("ContinuationChargeRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			ContinuationChargeRewardReceiveResponseBody body = ClientCommon.Body.DeserializeRaw<ContinuationChargeRewardReceiveResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
			_controller.ReceiveContinuationChargeRewardReceive (body);
		} else {
			if((short)ReturnValue.Error_IsSoldOut == response.ReturnCode) {
				// 재화매진
				_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"] , 0, ToastPosition.Center);
			} else if((short)ReturnValue.Error_InventoryIsFull == response.ReturnCode) {
				// 가방이 꽉차 있습니다.
				_controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_023"] , 0, ToastPosition.Center);
			}
			
			// Reached for all error codes, including ones that showed no toast above, so null
			// always signals failure to the controller.
			_controller.ReceiveContinuationChargeRewardReceive (null);
		}
	}
}
