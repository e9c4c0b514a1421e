/*
 * Forwards a hero reflection damage hit event to the in-game controller. The body is deserialized
 * from the raw bytes and handed over unchanged, with no checks on its fields here.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class HeroReflectionDamageHitEventHandler : PhotonEventHandler
{
    public HeroReflectionDamageHitEventHandler(InGameController controller)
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
        // A failed cast leaves playController null, so nothing is deserialized and the event is
        // ignored.
        InGameController playController = controller as InGameController;
        if (playController != null)
        {
            SEBHeroReflectionDamageHitEventBody eventBody = Body.DeserializeRaw<SEBHeroReflectionDamageHitEventBody>((byte[])eventData.Parameters[FieldCode.Body]);

            playController.ReceiveHeroReflectionHitEvent(eventBody);
        }
    }
}
