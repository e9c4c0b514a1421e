/*
 * Hands a monster drop event to the in-game controller. The raw bytes are deserialized into
 * SEBMonsterDropEventBody and ReceiveMonsterDrop gets the full body.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MonsterDropEventHandler : PhotonEventHandler
{
    public MonsterDropEventHandler(InGameController controller)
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
            // The body parameter must be a byte[]; another type throws InvalidCastException here.
            SEBMonsterDropEventBody eventBody = Body.DeserializeRaw<SEBMonsterDropEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            playController.ReceiveMonsterDrop(eventBody);
        }
    }
}
