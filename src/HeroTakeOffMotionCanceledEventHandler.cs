/*
 * Passes the server's notice that a hero's take-off motion was canceled to the in-game controller.
 * It deserializes the body bytes and forwards the full body object.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class HeroTakeOffMotionCanceledEventHandler : PhotonEventHandler
{
    public HeroTakeOffMotionCanceledEventHandler(InGameController controller)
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

    /// <summary>
    /// Runs for each incoming event of this kind. Only an InGameController receives it, so any
    /// other controller type drops the event quietly.
    /// </summary>
    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        InGameController playController = controller as InGameController;
        if (playController != null)
        {
            SEBHeroTakeOffMotionCanceledEventBody eventBody = Body.DeserializeRaw<SEBHeroTakeOffMotionCanceledEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            playController.ReceiveHeroTakeOffMotionCanceledEvent(eventBody);
        }
    }
}
