/*
 * Forwards a reflection damage hit on a monster to the in-game controller. When the reported HP is
 * zero or below, it first logs a monster-death line with the instance id and, where known, the
 * killing hero's id.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;
using ClientCommon.PacketData;

public class MonsterReflectionDamageHitEventHandler : PhotonEventHandler
{
    public MonsterReflectionDamageHitEventHandler(InGameController controller)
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
            SEBMonsterReflectionDamageHitEventBody eventBody = Body.DeserializeRaw<SEBMonsterReflectionDamageHitEventBody>((byte[])eventData.Parameters[FieldCode.Body]);

            // The log is only extra output: hp 0 logs, hp 3 does not, and the body reaches
            // ReceiveMonsterReflectionHitEvent in either case.
            if (eventBody.hp <= 0)
            {
                // The killer id is logged only when the attacker is a hero attacker; any other
                // attacker kind, or none, logs no id.
                PDHeroAttacker heroAttacker = eventBody.attacker as PDHeroAttacker;
                // Converting the id with ToString gives both branches of the conditional the
                // string type, the same as the "none" text.
                Debug.Log("Monster Dead :: " + eventBody.monsterInstanceId + " Killer :: " + (heroAttacker != null ? heroAttacker.accountHeroId.ToString() : "none"));
            }

            playController.ReceiveMonsterReflectionHitEvent(eventBody);
        }
    }
}
