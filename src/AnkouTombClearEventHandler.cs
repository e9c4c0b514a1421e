/*
 * Handles the server event that reports the Ankou tomb as cleared. It decodes the raw Data
 * parameter into a clear-event body. When the selected character's main quest has a
 * TargetContinentId of -7, it marks that quest's objective complete. It then passes the body to
 * the AnkouTombController given at construction. Nothing runs if the stored controller is not an
 * AnkouTombController.
 */
using UnityEngine;

public class AnkouTombClearEventHandler : PhotonEventHandler
{
    public AnkouTombClearEventHandler(AnkouTombController controller)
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
        Debug.Log("AnkouTombClearEventHandler :: " + eventData.Code);
        AnkouTombController controller = _controller as AnkouTombController;
        if (controller != null)
        {
            var body =
                ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBAnkouTombClearEventBody>(
                    (byte[]) eventData.Parameters[(byte) ClientCommon.GenericParameterCode.Data]);

            if (Config.instance.SelectedPlayCharacter.MainQuest != null &&
                Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -7)
            {
                Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
            }

            controller.ReceiveAnkouTombClearEvent(body);
        }
    }
}
