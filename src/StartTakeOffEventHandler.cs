/*
 * Receives the start-take-off event. The EventBody parameter is deserialized into its body type
 * and forwarded to ReceiveStartTakeOffEvent. The controller is read with as, so if the base class
 * holds another controller type the event is dropped.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class StartTakeOffEventHandler : PhotonEventHandler {
    public StartTakeOffEventHandler(InGameController controller)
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
			ClientCommon.ServerEventBody.SEBStartTakeOffEventBody eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBStartTakeOffEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
			ctrlr.ReceiveStartTakeOffEvent(eventBody);
		}
	}
}
