/*
 * Routes the Ankou tomb exit event to the controller. After logging the event code, it
 * deserializes the Data parameter into an exit body and calls HandleAnkouTombExit with only the
 * body's continentId. The cast of the base controller is the guard: when the cast fails, nothing
 * is deserialized and no failure is logged.
 */
using UnityEngine;

public class AnkouTombExitEventHandler : PhotonEventHandler
{
    public AnkouTombExitEventHandler(AnkouTombController controller)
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
        Debug.Log("AnkouTombExitEventHandler :: " + eventData.Code);
        AnkouTombController controller = _controller as AnkouTombController;
        if (controller != null)
        {
            var body =
                ClientCommon.Body
                    .DeserializeRaw<ClientCommon.ServerEventBody.SEBAnkouTombExitEventBody>(
                        (byte[])eventData.Parameters[(byte)ClientCommon.GenericParameterCode.Data]);
            if (controller != null)
            {
                controller.HandleAnkouTombExit(body.continentId);
            }
            else
            {
                Debug.Log("Receive Failed : AnkouTombController is NULL");
            }
        }
    }
}
