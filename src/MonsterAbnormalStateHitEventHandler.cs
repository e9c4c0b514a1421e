using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;
using ClientCommon.PacketData;

/// <summary>
/// Passes an abnormal-state hit on a monster to the in-game controller, logging the killer when the
/// hit leaves the monster dead.
/// </summary>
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

            // An hp of zero or less counts as a kill, and only then is the killer logged.
            if (eventBody.hp <= 0)
            {
                // The attacker is cast to a hero attacker, so a kill by any other attacker kind
                // throws here before the controller is told.
                Debug.Log("Monster Dead :: " + eventBody.monsterInstanceId + " Killer :: " + ((PDHeroAttacker)eventBody.attacker).accountHeroId);
            }

            playController.ReceiveMonsterAbnormalStateHitEvent(eventBody);   
        }
    }
}
