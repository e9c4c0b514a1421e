/*
 * Logs and decodes the wave-start event of the Ankou tomb, then calls
 * ReceiveAnkouTombWaveStartEvent with the body's wave and monsters fields rather than the whole
 * body. As in the other tomb handlers, the event is skipped when the base controller cannot be
 * cast to AnkouTombController.
 */
using UnityEngine;

public class AnkouTombWaveStartEventHandler : PhotonEventHandler
{
    public AnkouTombWaveStartEventHandler(AnkouTombController controller)
        : base(controller)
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

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        Debug.Log("AnkouTombWaveStartEventHandler :: " + eventData.Code);
        AnkouTombController controller = _controller as AnkouTombController;
        if (controller != null)
        {
            var body =
                ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBAnkouTombWaveStartEventBody>(
                    (byte[])eventData.Parameters[(byte)ClientCommon.GenericParameterCode.Data]);

            controller.ReceiveAnkouTombWaveStartEvent(body.wave, body.monsters);
        }
    }
}
