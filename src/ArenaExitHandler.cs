/*
 * Handles the arena exit reply. The base class is given null, so the handler keeps its own typed
 * ArenaController reference and calls it directly. On return code 0, parameter 2 becomes an
 * ArenaExitResponseBody for ResponseArenaExit; other codes are only logged.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class ArenaExitHandler : PhotonOperationHandler
{
    private ArenaController _controller;

    public ArenaExitHandler(ArenaController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("ArenaExitHandler::OnHandleResponse : " + response.ReturnCode.ToString() + ":" +
                  response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            var body =
                ClientCommon.Body.DeserializeRaw<ArenaExitResponseBody>(
                    (byte[])response.Parameters[2]);

            _controller.ResponseArenaExit(body);
        }
    }
}
