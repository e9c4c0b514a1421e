/*
 * Adds a monster on the client when the server announces it. The body is deserialized and only its
 * monster field goes to ReceiveMonsterAddEvent, the same controller method the interest-area enter
 * handler uses.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MonsterAddEventHandler : PhotonEventHandler
{
    public MonsterAddEventHandler(InGameController controller)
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
            // A body parameter that is not a byte[] makes this cast throw before anything is
            // added.
            SEBMonsterAddEventBody eventBody = Body.DeserializeRaw<SEBMonsterAddEventBody>((byte[])eventData.Parameters[ClientCommon.FieldCode.Body]);
            playController.ReceiveMonsterAddEvent(eventBody.monster);
        }
    }
}
