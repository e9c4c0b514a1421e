/*
 * Deserializes the mining-complete server event and forwards it to
 * ReceiveGouthanMineMiningCompleteEvent. The event is skipped when the stored controller is not a
 * GouthanMineController, and routing relies on the sub code the controller registered.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;
using ClientCommon.PacketData;

public class GouthanMineMiningCompleteEventHandler : PhotonEventHandler
{
    public GouthanMineMiningCompleteEventHandler(GouthanMineController controller) : base(controller) { }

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
            var body = Body.DeserializeRaw<SEBGouthanMineMiningCompleteEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.ServerEvent]);
            controller.ReceiveGouthanMineMiningCompleteEvent(body);
        }
    }
}
