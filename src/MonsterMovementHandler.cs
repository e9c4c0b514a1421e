/*
 * Moves a monster on the client. The event body is deserialized, its position's x, y and z are
 * copied into a UnityEngine Vector3, and the controller gets the monster instance id, that vector
 * and the Y rotation.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MonsterMovementHandler : PhotonEventHandler
{
    public MonsterMovementHandler(InGameController controller)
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
            SEBMonsterMoveEventBody eventBody = Body.DeserializeRaw<SEBMonsterMoveEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            // The position is copied component by component into a new Vector3; for x 10, y 0, z
            // -4, the controller receives Vector3(10, 0, -4) along with rotationY unchanged.
            playController.ReceiveMoveMonsterEvent(eventBody.monsterInstanceId, 
                                                    new Vector3(eventBody.position.x, eventBody.position.y, eventBody.position.z), 
                                                    eventBody.rotationY);
        }
    }   
}
