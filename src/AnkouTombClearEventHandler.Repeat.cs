/*
 * Routes the Ankou tomb clear event to the controller. It reads the DETAIL_DATA bytes,
 * deserializes them as SEBAnkouTombClearEventBody and calls ReceiveAnkouTombClearEvent. The direct
 * cast throws if the handler is bound to a controller of another type.
 */
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombClearEventHandler : PhotonEventHandler
{
    public AnkouTombClearEventHandler(AnkouTombController controller) : base(controller)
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
        SEBAnkouTombClearEventBody body = Body.DeserializeRaw<SEBAnkouTombClearEventBody>((byte[])eventData.Parameters[(byte)ClientCommon.ParameterCode.DETAIL_DATA]);
        controller.ReceiveAnkouTombClearEvent(body);
    }
}
