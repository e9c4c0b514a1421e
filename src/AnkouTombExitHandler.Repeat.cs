/*
 * Logs the return code and debug message of the reply to the exit request and does nothing else.
 * Leaving the scene is driven by the exit event through HandleAnkouTombExit.
 */
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombExitHandler : PhotonOperationHandler
{
    public AnkouTombExitHandler(AnkouTombController controller) : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        UnityEngine.Debug.Log("AnkouTombExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
    }
}
