/*
 * Handles the reply to a sky dungeon enter request. An OK return code forwards the deserialized
 * body to the GameUIController, and any other code sends the player back to the previous place.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class SkyDungeonEnterHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public SkyDungeonEnterHandler(GameUIController controller)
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
        Debug.Log("SkyDungeonEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ReturnCodes.OK)
        {
            var body = Body.DeserializeRaw<CommandBody.SkyDungeonEnterResponseBody>((byte[])response.Parameters[(byte)BodyKeys.ReturnValue]);
            _controller.ResponseSkyDungeonEnter(body);
        }
        else
        {
            // On failure, the static InGameController instance is asked to send the
            // enter-previous-place command, so a refused entry does not leave the player stuck.
            InGameController.Inst.SendEnterPrevPlaceCommand();
        }
    }
}
