/*
 * Handles the reply to an unride-pet request after logging its code and message. Only a ReturnCode
 * of 0 is acted on: the response body is deserialized and passed to the controller kept in
 * _controller. Failures end after the log.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class UnRidePetHandler : PhotonOperationHandler {
	public override byte Code {
		get {
			return (byte)PhotonOperationCommon.PhotonOperationCode.UnRidePet;
		}
	}
	
	private InGameController _controller;

	public UnRidePetHandler(InGameController ctrlr)
		: base(ctrlr) {
		_controller = ctrlr;
	}

	public override void OnHandleResponse(OperationResponse response) {
		Debug.Log("UnRidePet::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0) {
			ClientCommon.CommandBody.UnRidePetResponseBody responseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.UnRidePetResponseBody>((byte[])response.Parameters[(byte)ClientCommon.ParameterCode.ResponseBody]);
            _controller.ReceiveUnRidePet(responseBody);
		} else {

		}
	}
}
