/*
 * Moves a hero on the client. The event body is deserialized, and the hero's account id plus its
 * position, copied into a Vector3, go to ReceiveMoveHeroEvent.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MovementEventHandler : PhotonEventHandler
{
    public MovementEventHandler(InGameController controller)
        : base(controller) 
    { 
    }

    public override byte Code
    {
        get
        {
            return (byte)0;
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
            SEBHeroMoveEventBody eventBody = Body.DeserializeRaw<SEBHeroMoveEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            // Unlike the monster movement handler, no rotation is passed, only the id and the
            // position built from x, y and z; for x 1, y 2, z 3 the controller gets Vector3(1, 2,
            // 3).
            playController.ReceiveMoveHeroEvent(eventBody.accountHeroId, new Vector3(eventBody.position.x, eventBody.position.y, eventBody.position.z));
        }
    }   
}
