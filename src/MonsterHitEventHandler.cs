/*
 * Forwards a monster hit event to the in-game controller, deserializing the body and passing it
 * whole. Unlike the abnormal-state and reflection hit handlers, it writes no death log.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MonsterHitEventHandler : PhotonEventHandler
{
    public MonsterHitEventHandler(InGameController controller)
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
        InGameController playController = controller as InGameController;
        if (playController != null)
        {
            // The body parameter must be a byte[]; any other type throws InvalidCastException
            // before the controller sees the hit.
            SEBMonsterHitEventBody eventBody = Body.DeserializeRaw<SEBMonsterHitEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            
            playController.ReceiveMonsterHitEvent(eventBody);
        }
    }
}
