/*
 * Handles the server event that marks one Secret Chamber portal as explored: when the base
 * controller is a SecretChamberController, the body from event parameter 1 is decoded and passed
 * to ReceiveSecretChamberPortalExploredEvent.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;

public class SecretChamberPortalExploredEventHandler : PhotonEventHandler
{

    public SecretChamberPortalExploredEventHandler(SecretChamberController controller)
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
        // Any other controller type gives null from the cast, and the event is ignored.
        SecretChamberController controller = _controller as SecretChamberController;

        if (controller != null)
        {
            ClientCommon.ServerEventBody.SEBSecretChamberPortalExploredEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBSecretChamberPortalExploredEventBody>((byte[])eventData.Parameters[(byte)1]);
            controller.ReceiveSecretChamberPortalExploredEvent(body);
        }
    }
}
