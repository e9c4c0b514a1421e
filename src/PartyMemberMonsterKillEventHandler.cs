using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

/// <summary>
/// Reports a party member's monster kill to the in-game controller. The event body is deserialized
/// and passed whole to ReceivePartyMemberMonsterKillEvent.
/// </summary>
public class PartyMemberMonsterKillEventHandler : PhotonEventHandler
{
    public PartyMemberMonsterKillEventHandler(InGameController controller)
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
            // the kill is not reported.
            SEBPartyMemberMonsterKillEventBody eventBody = Body.DeserializeRaw<SEBPartyMemberMonsterKillEventBody>((byte[])eventData.Parameters[ClientCommon.FieldCode.Body]);
            playController.ReceivePartyMemberMonsterKillEvent(eventBody);
        }
    }
}
