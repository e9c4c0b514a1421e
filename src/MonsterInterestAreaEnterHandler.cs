/*
 * Shows a monster that has entered the client's interest area by deserializing the event body and
 * passing its monster to ReceiveMonsterAddEvent. Entering the area and a plain monster add
 * therefore end in the same controller call.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MonsterInterestAreaEnterHandler : PhotonEventHandler
{
    public MonsterInterestAreaEnterHandler(InGameController controller)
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
        // A null or non-InGameController controller makes the cast yield null, so the entering
        // monster is not added.
        InGameController playController = controller as InGameController;
        if (playController != null)
        {
            SEBMonsterInterestAreaEnterEventBody eventBody = Body.DeserializeRaw<SEBMonsterInterestAreaEnterEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            playController.ReceiveMonsterAddEvent(eventBody.monster);
        }
    }   
}
