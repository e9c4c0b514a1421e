/*
 * Turns a hero mount tier change event from the server into a call on the in-game controller. The
 * raw body bytes are deserialized into SEBHeroMountTierChangeEventBody and passed on whole.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class HeroMountTierChangeEventHandler : PhotonEventHandler
{
    public HeroMountTierChangeEventHandler(InGameController controller)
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
        // When the base controller is null or not an InGameController, the cast gives null and the
        // event is dropped without any effect.
        InGameController playController = controller as InGameController;
        if (playController != null)
        {
            SEBHeroMountTierChangeEventBody eventBody = Body.DeserializeRaw<SEBHeroMountTierChangeEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            playController.ReceiveHeroMountTierChangeEvent(eventBody);
        }
    }
}
