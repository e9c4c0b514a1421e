/*
 * Handles the server event saying every Secret Chamber portal has been explored: once the base
 * controller is a SecretChamberController, the body from event parameter 1 is decoded and
 * ReceiveSecretChamberAllPortalExploredEvent is called, which takes no arguments.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;

public class SecretChamberAllPortalExploredEventHandler : PhotonEventHandler
{

    public SecretChamberAllPortalExploredEventHandler(SecretChamberController controller)
        : base(controller)
    {

    }

    public override byte Code
    {
        get
        {
            return (byte)EventCode.ServerEvent;
        }
    }
    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        // Other controller types yield null, and the event is dropped.
        SecretChamberController controller = _controller as SecretChamberController;

        if (controller != null)
        {
            ClientCommon.ServerEventBody.SEBSecretChamberAllPortalExploredEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBSecretChamberAllPortalExploredEventBody>((byte[])eventData.Parameters[(byte)1]);
            controller.ReceiveSecretChamberAllPortalExploredEvent();
        }
    }
}
