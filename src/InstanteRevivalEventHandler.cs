/*
 * Handles an instant revival event by deserializing it as SEBHeroRevivalEventBody and calling
 * ReceiveHeroInstantRevivalEvent on the in-game controller.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class InstanteRevivalEventHandler : PhotonEventHandler
{
    public InstanteRevivalEventHandler(InGameController controller)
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
            // The body type is the general hero revival body; here it is routed to the
            // controller's instant-revival method.
            SEBHeroRevivalEventBody eventBody = Body.DeserializeRaw<SEBHeroRevivalEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            playController.ReceiveHeroInstantRevivalEvent(eventBody);
        }
    }
}
