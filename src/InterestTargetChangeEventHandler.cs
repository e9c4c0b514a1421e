/*
 * Applies a change in the client's interest area. The event body is deserialized, and its six
 * lists are passed as separate arguments to the in-game controller: the heroes, drop objects and
 * monsters that were added, and those that were removed.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class InterestTargetChangeEventHandler : PhotonEventHandler
{
    public InterestTargetChangeEventHandler(InGameController controller) : base(controller)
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
            // Uses the fully qualified ClientCommon.FieldCode.Body, the same key that other
            // handlers reach through the using directive.
            SEBInterestTargetChangeEventBody eventBody = Body.DeserializeRaw<SEBInterestTargetChangeEventBody>((byte[])eventData.Parameters[ClientCommon.FieldCode.Body]);
            
            // Argument order matters: the added lists come first and the removed lists last, each
            // group in the order heroes, drop objects, monsters. Adding or reordering a field must
            // match the controller's parameter list.
            playController.ReceiveInterestTargetChagneEvent(eventBody.addedAccountHeroes,
                                                            eventBody.addedDropObjects,
                                                            eventBody.addedMonsters,
                                                            eventBody.removedAccountHeroes,
                                                            eventBody.removedDropObjects,
                                                            eventBody.removedMonsters);
        }
    }   
}
