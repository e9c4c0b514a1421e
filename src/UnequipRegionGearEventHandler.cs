/*
 * Receives the gear-unequip event. The EventBody parameter is deserialized as
 * SEBUnequipGearEventBody, and its hero id, gear slot id and move speed are passed separately to
 * ReceiveUnEquipGearEvent. If the base controller is not an InGameController, the event is
 * dropped.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UnequipRegionGearEventHandler : PhotonEventHandler {
    public UnequipRegionGearEventHandler(InGameController controller)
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
			ClientCommon.ServerEventBody.SEBUnequipGearEventBody eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBUnequipGearEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
            ctrlr.ReceiveUnEquipGearEvent(eventBody.accountHeroId, eventBody.gearSlotId, eventBody.moveSpeed);
		}
	}
}
