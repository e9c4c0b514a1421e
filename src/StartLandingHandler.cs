/*
 * Handles the reply to a start-landing request, logging the return code and debug message first.
 * Only a ReturnCode of 0 is acted on: the response body is deserialized and passed to the
 * controller kept in _controller. Failures end after the log.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class StartLandingHandler : PhotonOperationHandler {
	public override byte Code {
		get {
			return (byte)PhotonOperationCommon.PhotonOperationCode.StartLanding;
		}
	}
	
	private InGameController _controller;

	public StartLandingHandler(InGameController ctrlr)
		: base(ctrlr) {
		_controller = ctrlr;
	}

	public override void OnHandleResponse(OperationResponse response) {
		Debug.Log("StartLandingHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0) {
			ClientCommon.CommandBody.StartLandingResponseBody responseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.StartLandingResponseBody>((byte[])response.Parameters[(byte)ClientCommon.ParameterCode.ResponseBody]);
            _controller.ReceiveStartLanding(responseBody);
		} else {

		}
	}
}
