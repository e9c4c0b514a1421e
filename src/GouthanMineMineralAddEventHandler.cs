/*
 * Turns the mineral-add server event into a call on the controller. The body is deserialized from
 * the ServerEvent parameter. If the stored controller is not a GouthanMineController, the event is
 * dropped. Routing uses the sub code registered in the controller's constructor.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;
using ClientCommon.PacketData;

public class GouthanMineMineralAddEventHandler : PhotonEventHandler
{
    public GouthanMineMineralAddEventHandler(GouthanMineController controller) : base(controller) { }

    public override byte Code
    {
        get { return 0; }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        GouthanMineController controller = _controller as GouthanMineController;

        if (controller != null)
        {
            var body = Body.DeserializeRaw<SEBGouthanMineMineralAddEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.ServerEvent]);
            controller.ReceiveGouthanMineMineralAddEvent(body);
        }
    }
}
