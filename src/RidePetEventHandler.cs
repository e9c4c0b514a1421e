/*
 * Forwards a ride pet event to the in-game controller. The body bytes are deserialized into
 * SEBRidePetEventBody and passed whole to ReceiveRidePetEvent.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class RidePetEventHandler : PhotonEventHandler
{
    public RidePetEventHandler(InGameController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        // A failed cast leaves playController null, so the event is dropped.
        InGameController playController = controller as InGameController;
        if (playController != null)
        {
            SEBRidePetEventBody eventBody = Body.DeserializeRaw<SEBRidePetEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            playController.ReceiveRidePetEvent(eventBody);
        }
    }
}
