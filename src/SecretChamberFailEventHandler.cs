/*
 * Handles the server event reporting a failed Secret Chamber run: when the base controller is a
 * SecretChamberController, the fail body from event parameter 1 is decoded and passed to
 * ReceiveSecretChamberFailEvent.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;

public class SecretChamberFailEventHandler : PhotonEventHandler
{

    public SecretChamberFailEventHandler(SecretChamberController controller)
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
        // Any other controller type makes the cast null, and the event is ignored.
        SecretChamberController controller = _controller as SecretChamberController;

        if (controller != null)
        {
            ClientCommon.ServerEventBody.SEBSecretChamberFailEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBSecretChamberFailEventBody>((byte[])eventData.Parameters[(byte)1]);
            controller.ReceiveSecretChamberFailEvent(body);
        }
    }
}
