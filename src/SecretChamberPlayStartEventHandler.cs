/*
 * Handles the server event that starts play in a Secret Chamber: when the base controller is a
 * SecretChamberController, the body from event parameter 1 is decoded and
 * ReceiveSecretChamberPlayStart is called, which takes no arguments.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;

public class SecretChamberPlayStartEventHandler : PhotonEventHandler
{

    public SecretChamberPlayStartEventHandler(SecretChamberController controller)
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
        // With any other controller type the cast is null, and nothing happens.
        SecretChamberController controller = _controller as SecretChamberController;

        if (controller != null)
        {
            ClientCommon.ServerEventBody.SEBSecretChamberPlayStartEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBSecretChamberPlayStartEventBody>((byte[])eventData.Parameters[(byte)1]);
            controller.ReceiveSecretChamberPlayStart();
        }
    }
}
