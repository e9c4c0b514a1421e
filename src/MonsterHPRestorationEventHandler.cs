/*
 * Applies a monster HP restoration reported by the server. The body is deserialized, and its
 * monster instance id, current HP and restored amount are passed as three separate arguments.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MonsterHPRestorationEventHandler : PhotonEventHandler
{
    public MonsterHPRestorationEventHandler(InGameController controller)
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
            SEBMonsterHPRestorationEventBody eventBody = Body.DeserializeRaw<SEBMonsterHPRestorationEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            // Both hp and restoredHP are forwarded as sent; nothing here checks them or derives
            // one from the other.
            playController.ReceiveMonsterHPRestorationEvent(eventBody.monsterInstanceId, eventBody.hp, eventBody.restoredHP);
        }
    }
}
