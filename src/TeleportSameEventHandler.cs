/*
 * Receives the event whose body is SEBTeleportSameEventBody. After deserializing the EventBody
 * parameter, it passes the hero id, position and Y rotation as separate arguments to
 * HandleTeleportSameEvent. Nothing happens when the base controller is not an InGameController.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TeleportSameEventHandler : PhotonEventHandler {
    public TeleportSameEventHandler(InGameController controller)
		: base(controller) {
	}
	
	public override byte Code {
		get {
			return (byte)PhotonOperationCommon.PhotonEventCode.INVALIDVALUE;
		}
	}

	public override int? SubCode {
		get {
			return base.SubCode;
		}
	}

	public override void OnHandleEvent(EventData eventData) {
		InGameController ctrlr = controller as InGameController;
		if (ctrlr != null) {
			ClientCommon.ServerEventBody.SEBTeleportSameEventBody eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTeleportSameEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
            ctrlr.HandleTeleportSameEvent(eventBody.accountHeroId, eventBody.position, eventBody.rotationY);
		}
	}
}
