/*
 * Logs the event code, then decodes the Ankou tomb fail event from the Data parameter and forwards
 * the body to ReceiveAnkouTombFailEvent. Decoding happens only after the base controller is
 * confirmed to be an AnkouTombController, so a handler built around another controller type drops
 * the event.
 */
using UnityEngine;

public class AnkouTombFailEventHandler : PhotonEventHandler
{
    public AnkouTombFailEventHandler(AnkouTombController controller)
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
        Debug.Log("AnkouTombFailEventHandler :: " + eventData.Code);
        AnkouTombController controller = _controller as AnkouTombController;
        if (controller != null)
        {
            var body =
                ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBAnkouTombFailEventBody>(
                    (byte[])eventData.Parameters[(byte)ClientCommon.GenericParameterCode.Data]);

            controller.ReceiveAnkouTombFailEvent(body);
        }
    }
}
