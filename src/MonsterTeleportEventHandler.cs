/*
 * Passes a monster teleport event to the in-game controller. The body bytes are deserialized into
 * SEBMonsterTeleportEventBody and forwarded whole.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MonsterTeleportEventHandler : PhotonEventHandler
{
    public MonsterTeleportEventHandler(InGameController controller)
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
        // If the cast fails, the teleport is ignored and nothing is deserialized.
        if (playController != null)
        {
            SEBMonsterTeleportEventBody eventBody = Body.DeserializeRaw<SEBMonsterTeleportEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            playController.ReceiveMonsterTeleportEvent(eventBody);
        }
    }
}
