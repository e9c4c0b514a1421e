/*
 * Starts a monster's attack on the client by deserializing the event body and passing its
 * rotation, attack motion number and monster instance id to the in-game controller.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MonsterBeginAttackEventHandler : PhotonEventHandler
{
    public MonsterBeginAttackEventHandler(InGameController controller)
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
            SEBMonsterBeginAttackEventBody eventBody = Body.DeserializeRaw<SEBMonsterBeginAttackEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            // The instance id is passed last, after rotationY and attackMotionNo; a change to the
            // controller's parameter order must be mirrored here.
            playController.ReceiveMonsterBeginAttackEvent(eventBody.rotationY, eventBody.attackMotionNo, eventBody.monsterInstanceId);
        }
    }
}
