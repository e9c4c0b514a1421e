/*
 * Removes a monster that has left the client's interest area. The body is deserialized, and only
 * its monster instance id reaches ReceiveMonsterInterestTargetExit.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MonsterInterestAreaExitHandler : PhotonEventHandler
{
    public MonsterInterestAreaExitHandler(InGameController controller)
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
            SEBMonsterInterestAreaExitEventBody eventBody = Body.DeserializeRaw<SEBMonsterInterestAreaExitEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            // Only the instance id is sent on; the rest of the body is not used here.
            playController.ReceiveMonsterInterestTargetExit(eventBody.monsterInstanceId);
        }
    }   
}
