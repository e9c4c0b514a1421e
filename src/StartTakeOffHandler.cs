/*
 * Handles the reply to a take-off request after logging its code and message. On success, the
 * response body is deserialized for ReceiveStartTakeOff. Every failure ends in
 * ReceiveStartTakeOffFail.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class StartTakeOffHandler : PhotonOperationHandler {
	public override byte Code {
		get {
			return (byte)PhotonOperationCommon.PhotonOperationCode.StartTakeOff;
		}
	}
	
	private InGameController _controller;

	public StartTakeOffHandler(InGameController ctrlr)
		: base(ctrlr) {
		_controller = ctrlr;
	}

	public override void OnHandleResponse(OperationResponse response) {
		Debug.Log("StartTakeOffHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0) {
			ClientCommon.CommandBody.StartTakeOffResponseBody responseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.StartTakeOffResponseBody>((byte[])response.Parameters[(byte)ClientCommon.ParameterCode.ResponseBody]);
            _controller.ReceiveStartTakeOff(responseBody);
		} else {
            // For NotEnoughMp, the localized text under key A02_TXT_098 is first shown as a top
            // toast. The cast to InGame requires the controller's view to be one.
            if(response.ReturnCode == (ushort)ClientCommon.ErrorCode.NotEnoughMp)
            {
                (_controller.ControlledView as InGame).gameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_098"], ToastType.Normal, ToastPosition.Top);
            }

            _controller.ReceiveStartTakeOffFail();
		}
	}
}
