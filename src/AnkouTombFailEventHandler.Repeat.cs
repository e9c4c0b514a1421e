/*
 * Routes the tomb fail event to the controller. It deserializes DETAIL_DATA as
 * SEBAnkouTombFailEventBody and calls ReceiveAnkouTombFailEvent, which revives dead heroes and
 * shows the fail result. The direct cast throws if the handler is bound to another controller
 * type.
 */
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombFailEventHandler : PhotonEventHandler
{
    public AnkouTombFailEventHandler(AnkouTombController controller) : base(controller)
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
        SEBAnkouTombFailEventBody body = Body.DeserializeRaw<SEBAnkouTombFailEventBody>((byte[])eventData.Parameters[(byte)ClientCommon.ParameterCode.DETAIL_DATA]);
        controller.ReceiveAnkouTombFailEvent(body);
    }
}
