/*
 * Forwards the end of a monster's abnormal state to the in-game controller. The event bytes are
 * deserialized into SEBMonsterAbnormalStateFinishedEventBody and passed whole to
 * ReceiveMonsterABnormalStateFinishEvent.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MonsterAbnormalFinishEventHandler : PhotonEventHandler
{
    public MonsterAbnormalFinishEventHandler(InGameController controller)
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
            // The body parameter must be a byte[]; any other type throws InvalidCastException and
            // the controller is not called.
            SEBMonsterAbnormalStateFinishedEventBody eventBody = Body.DeserializeRaw<SEBMonsterAbnormalStateFinishedEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            playController.ReceiveMonsterABnormalStateFinishEvent(eventBody);
        }
    }
}
