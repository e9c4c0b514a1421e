/*
 * Deserializes the mining-start server event for another player and forwards it to
 * ReceiveGouthanMineMiningStartEvent. Nothing happens when the stored controller is not a
 * GouthanMineController, and routing uses the sub code the controller registered.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;
using ClientCommon.PacketData;

public class GouthanMineMiningStartEventHandler : PhotonEventHandler
{
    public GouthanMineMiningStartEventHandler(GouthanMineController controller) : base(controller) { }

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
            var body = Body.DeserializeRaw<SEBGouthanMineMiningStartEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.ServerEvent]);
            controller.ReceiveGouthanMineMiningStartEvent(body);
        }
    }
}
