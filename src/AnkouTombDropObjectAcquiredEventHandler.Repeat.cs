/*
 * Routes the tomb's drop-object-acquired event to the controller. It deserializes DETAIL_DATA as
 * SEBAnkouTombDropObjectAcquiredEventBody and calls ReceiveAnkouTombDropObjectAcquiredEvent, which
 * builds the toast text. The direct cast throws if the handler is bound to a controller of another
 * type.
 */
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombDropObjectAcquiredEventHandler : PhotonEventHandler
{
    public AnkouTombDropObjectAcquiredEventHandler(AnkouTombController controller) : base(controller)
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
        SEBAnkouTombDropObjectAcquiredEventBody body = Body.DeserializeRaw<SEBAnkouTombDropObjectAcquiredEventBody>((byte[])eventData.Parameters[(byte)ClientCommon.ParameterCode.DETAIL_DATA]);
        controller.ReceiveAnkouTombDropObjectAcquiredEvent(body);
    }
}
