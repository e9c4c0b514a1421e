/*
 * Handles the server event for a monster dying in a Secret Chamber: once the base controller is a
 * SecretChamberController, the body from event parameter 1 is decoded and passed to
 * ReceiveSecretChamberMonsterDeadEvent.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;

public class SecretChamberMonsterDeadEventHandler : PhotonEventHandler
{

    public SecretChamberMonsterDeadEventHandler(SecretChamberController controller)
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
        // The cast yields null for other controllers, and the event is then dropped.
        SecretChamberController controller = _controller as SecretChamberController;

        if (controller != null)
        {
            ClientCommon.ServerEventBody.SEBSecretChamberMonsterDeadEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBSecretChamberMonsterDeadEventBody>((byte[])eventData.Parameters[(byte)1]);
            controller.ReceiveSecretChamberMonsterDeadEvent(body);
        }
    }
}
