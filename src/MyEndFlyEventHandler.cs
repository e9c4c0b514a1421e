/*
 * Forwards the end-of-flight event to the in-game controller. The body is deserialized into
 * SEBMyEndFlyEventBody and passed whole to ReceiveMyEndFlyEvent.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MyEndFlyEventHandler : PhotonEventHandler
{
    public MyEndFlyEventHandler(InGameController controller)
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
        // A controller that is not an InGameController makes the cast yield null, so the event is
        // skipped.
        InGameController playController = controller as InGameController;
        if (playController != null)
        {
            SEBMyEndFlyEventBody eventBody = Body.DeserializeRaw<SEBMyEndFlyEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            playController.ReceiveMyEndFlyEvent(eventBody);
        }
    }
}
