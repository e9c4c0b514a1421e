/*
 * Handles the reply to a sky dungeon exit request. On an OK return code the deserialized body goes
 * to the GameUIController, and other codes are only logged.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class SkyDungeonExitHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    /// <summary>
    /// Passes null to the base and keeps the GameUIController in its own field.
    /// </summary>
    public SkyDungeonExitHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("SkyDungeonExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ReturnCodes.OK)
        {
            var body = Body.DeserializeRaw<CommandBody.SkyDungeonExitResponseBody>((byte[])response.Parameters[(byte)BodyKeys.ReturnValue]);
            _controller.ResponseSkyDungeonExit(body);
        }
    }
}
