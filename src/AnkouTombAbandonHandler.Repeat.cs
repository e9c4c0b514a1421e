/*
 * Handles the server's reply to the Ankou tomb abandon request by logging its return code and
 * debug message. Nothing is deserialized or passed to the controller.
 */
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombAbandonHandler : PhotonOperationHandler
{
    public AnkouTombAbandonHandler(AnkouTombController controller) : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        UnityEngine.Debug.Log("AnkouTombAbandonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
    }
}
