/*
 * On the tomb exit event, deserializes DETAIL_DATA as SEBAnkouTombExitEventBody and passes only
 * its continentId to HandleAnkouTombExit, which picks and loads the town or a region scene. The
 * direct cast throws if the handler is bound to another controller type.
 */
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombExitEventHandler : PhotonEventHandler
{
    public AnkouTombExitEventHandler(AnkouTombController controller) : base(controller)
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
        SEBAnkouTombExitEventBody body = Body.DeserializeRaw<SEBAnkouTombExitEventBody>((byte[])eventData.Parameters[(byte)ClientCommon.ParameterCode.DETAIL_DATA]);
        controller.HandleAnkouTombExit(body.continentId);
    }
}
