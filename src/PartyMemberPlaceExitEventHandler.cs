using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

/// <summary>
/// Tells the in-game controller that a party member has left a place. The body is deserialized into
/// SEBPartyMemberPlaceExitEventBody and forwarded whole.
/// </summary>
public class PartyMemberPlaceExitEventHandler : PhotonEventHandler
{
    public PartyMemberPlaceExitEventHandler(InGameController controller)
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
        // If the controller is null or another type, the cast gives null and the exit is ignored.
        InGameController playController = controller as InGameController;
        if (playController != null)
        {
            SEBPartyMemberPlaceExitEventBody eventBody = Body.DeserializeRaw<SEBPartyMemberPlaceExitEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            playController.ReceivePartyMemberPlaceExitEvent(eventBody);
        }
    }
}
