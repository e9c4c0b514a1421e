/*
 * Handles the reply to a take-off motion request after logging its code and message. On a
 * ReturnCode of 0, the response body is deserialized and the controller is notified through
 * ReceiveStartTakeOffMotion, which takes no arguments. Failures end after the log.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class StartTakeOffMotionHandler : PhotonOperationHandler {
	public override byte Code {
		get {
			return (byte)PhotonOperationCommon.PhotonOperationCode.StartTakeOffMotion;
		}
	}
	
	private InGameController _controller;

	public StartTakeOffMotionHandler(InGameController ctrlr)
		: base(ctrlr) {
		_controller = ctrlr;
	}

	public override void OnHandleResponse(OperationResponse response) {
		Debug.Log("StartTakeOffMotionHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0) {
			ClientCommon.CommandBody.StartTakeOffMotionResponseBody responseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.StartTakeOffMotionResponseBody>((byte[])response.Parameters[(byte)ClientCommon.ParameterCode.ResponseBody]);
            _controller.ReceiveStartTakeOffMotion();
		} else {

		}
	}
}
