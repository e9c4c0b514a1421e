/*
 * Receives the tradition acquisition event. The EventBody parameter is deserialized into its body
 * type and handed whole to ReceiveTraditionAcquisitionEvent. The controller is read with as, so if
 * the base class holds another controller type the event is dropped.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TraditionAcquisitionEventHandler : PhotonEventHandler {
    public TraditionAcquisitionEventHandler(InGameController controller)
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
			ClientCommon.ServerEventBody.SEBTraditionAcquisitionEventBody eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTraditionAcquisitionEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
			ctrlr.ReceiveTraditionAcquisitionEvent(eventBody);
		}
	}
}
