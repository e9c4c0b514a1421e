/*
 * Handles the server's reply to the monster-ownership operation. On a ReturnCode of 0, the raw
 * ResponseBody parameter is deserialized and its isSet flag is passed to the InGameController.
 * Other return codes, or a controller of another type, are ignored.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon.CommandBody;

public class SetMonsterOwnershipHandler : PhotonOperationHandler {
    public SetMonsterOwnershipHandler(InGameController controller)
		: base(controller) {
	}

	public override byte Code {
		get {
			return (byte)PhotonOperationCommon.PhotonOperationCode.SetMonsterOwnership;
		}
	}
	
	public override void OnHandleResponse(OperationResponse response) {
		if (response.ReturnCode == 0) {
			InGameController ctrlr = controller as InGameController;
			if (ctrlr != null) {
                SetMonsterOwnershipResponseBody responseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.SetMonsterOwnershipResponseBody>((byte[])response.Parameters[(byte)ClientCommon.ParameterCode.ResponseBody]);
                ctrlr.ReceiveMonsterOwnerShipEvent(responseBody.isSet);
            }
		}
	}
}
