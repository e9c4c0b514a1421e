/*
 * Forwards the tomb start event to ReceiveAnkouTombStartEvent without reading any parameters,
 * since that method takes no body. The direct cast throws if the handler is bound to another
 * controller type.
 */
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombStartEventHandler : PhotonEventHandler
{
    public AnkouTombStartEventHandler(AnkouTombController controller) : base(controller)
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
        controller.ReceiveAnkouTombStartEvent();
    }
}
