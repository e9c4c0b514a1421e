/*
 * Handles the server event that starts play in a Fallen City: once the base controller is
 * confirmed as a FallenCityController, the body from event parameter 1 is decoded and
 * ReceiveFallenCityPlayStart is called, which takes no arguments.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;

public class FallenCityPlayStartEventHandler : PhotonEventHandler
{

    public FallenCityPlayStartEventHandler(FallenCityController controller)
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
        FallenCityController controller = _controller as FallenCityController;

        if (controller != null)
        {
            ClientCommon.ServerEventBody.SEBFallenCityPlayStartEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBFallenCityPlayStartEventBody>((byte[])eventData.Parameters[(byte)1]);
            controller.ReceiveFallenCityPlayStart();
        }
    }
}
