/*
 * Reports a monster kill to the in-game controller. The event bytes are deserialized into
 * SEBMonsterKillEventBody and handed whole to ReceivePlayerMonsterKillEvent.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;
using ClientCommon.PacketData;

public class MonsterKillEventHandler : PhotonEventHandler
{
    public MonsterKillEventHandler(InGameController controller)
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
            // The body parameter must be a byte[]; any other type throws InvalidCastException and
            // the kill is not forwarded.
            SEBMonsterKillEventBody eventBody = Body.DeserializeRaw<SEBMonsterKillEventBody>((byte[])eventData.Parameters[ClientCommon.FieldCode.Body]);
            
            playController.ReceivePlayerMonsterKillEvent(eventBody);
        }
    }
}
