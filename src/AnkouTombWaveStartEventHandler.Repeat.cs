/*
 * Routes each tomb wave start to the controller. It deserializes DETAIL_DATA as
 * SEBAnkouTombWaveStartEventBody and passes the wave number and monster array to
 * ReceiveAnkouTombWaveStartEvent, which spawns the monsters and updates the wave count. The direct
 * cast throws if the handler is bound to another controller type.
 */
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombWaveStartEventHandler : PhotonEventHandler
{
    public AnkouTombWaveStartEventHandler(AnkouTombController controller) : base(controller)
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
        SEBAnkouTombWaveStartEventBody body = Body.DeserializeRaw<SEBAnkouTombWaveStartEventBody>((byte[])eventData.Parameters[(byte)ClientCommon.ParameterCode.DETAIL_DATA]);
        controller.ReceiveAnkouTombWaveStartEvent(body.wave, body.monsters);
    }
}
