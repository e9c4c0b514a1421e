/*
 * Receives the start-landing event. The raw EventBody parameter is deserialized into its body type
 * and handed to the InGameController's ReceiveStartLandingEvent. The controller is read with as,
 * so if the base class holds any other controller type the event is dropped.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class StartLandingEventHandler : PhotonEventHandler {
    public StartLandingEventHandler(InGameController controller)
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
			ClientCommon.ServerEventBody.SEBStartLandingEventBody eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBStartLandingEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
			ctrlr.ReceiveStartLandingEvent(eventBody);
		}
	}
}
