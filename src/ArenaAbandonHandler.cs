/*
 * Handles the server's reply to an arena abandon request. The return code and debug message of
 * every reply are logged. Only a return code of 0 leads to deserializing parameter 2 as an
 * ArenaAbandonResponseBody and passing it to ArenaController.ReceiveArenaAbandon, so a failed
 * abandon changes nothing beyond the log.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class ArenaAbandonHandler : PhotonOperationHandler
{
    public ArenaAbandonHandler(ArenaController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("ArenaAbandonHandler::OnHandleResponse : " + response.ReturnCode.ToString() + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            ArenaController controller = _controller as ArenaController;
            var body =
                ClientCommon.Body.DeserializeRaw<ArenaAbandonResponseBody>(
                    (byte[]) response.Parameters[2]);

            controller.ReceiveArenaAbandon(body);
        }
    }
}
