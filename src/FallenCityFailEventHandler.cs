/*
 * Handles the server event reporting a failed Fallen City run: when the base controller is a
 * FallenCityController, the fail body stored under event parameter 1 is decoded and passed to
 * ReceiveFallenCityFailEvent.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;

public class FallenCityFailEventHandler : PhotonEventHandler
{

    public FallenCityFailEventHandler(FallenCityController controller)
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
        FallenCityController controller = _controller as FallenCityController;

        // The cast yields null for any other controller type, and the event is then dropped
        // without being decoded.
        if (controller != null)
        {
            ClientCommon.ServerEventBody.SEBFallenCityFailEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBFallenCityFailEventBody>((byte[])eventData.Parameters[(byte)1]);
            controller.ReceiveFallenCityFailEvent(body);
        }
    }
}
