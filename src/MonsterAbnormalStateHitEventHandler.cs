/*
 * Passes a hit that a monster takes from an abnormal state on to the in-game controller. When the
 * reported HP is zero or less, it also writes a monster-death line to the Unity log naming the
 * monster instance and the killer.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;
using ClientCommon.PacketData;

public class MonsterAbnormalStateHitEventHandler : PhotonEventHandler
{
    public MonsterAbnormalStateHitEventHandler(InGameController controller)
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
            SEBMonsterAbnormalStateHitEventBody eventBody = Body.DeserializeRaw<SEBMonsterAbnormalStateHitEventBody>((byte[])eventData.Parameters[FieldCode.Body]);

            // The death log only adds output: for hp 0 or -12 it logs, for hp 1 it does not, and
            // in both cases the body still reaches the controller afterward.
            if (eventBody.hp <= 0)
            {
                // A hero attacker is logged by its hero id; any other attacker kind is logged as is.
                PDHeroAttacker heroAttacker = eventBody.attacker as PDHeroAttacker;
                // The (object) cast gives both branches of the conditional one type, so the hero
                // id and the attacker object can share the expression.
                Debug.Log("Monster Dead :: " + eventBody.monsterInstanceId + " Killer :: " + (heroAttacker != null ? (object)heroAttacker.accountHeroId : eventBody.attacker));
            }

            playController.ReceiveMonsterAbnormalStateHitEvent(eventBody);   
        }
    }
}
