/*
 * Routes the tomb point event to the controller. It deserializes DETAIL_DATA as
 * SEBAnkouTombPointAcquisitionEventBody and calls ReceiveAnkouTombPointAcquisitionEvent, which
 * passes the acquired points to the score display. The direct cast throws if the handler is bound
 * to another controller type.
 */
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombPointAcquisitionEventHandler : PhotonEventHandler
{
    public AnkouTombPointAcquisitionEventHandler(AnkouTombController controller) : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        AnkouTombController controller = (AnkouTombController)this._controller;
        SEBAnkouTombPointAcquisitionEventBody body = Body.DeserializeRaw<SEBAnkouTombPointAcquisitionEventBody>((byte[])eventData.Parameters[(byte)ClientCommon.ParameterCode.DETAIL_DATA]);
        controller.ReceiveAnkouTombPointAcquisitionEvent(body);
    }
}
