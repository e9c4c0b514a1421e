/*
 * Handles the reply to a sky dungeon list request. It forwards the deserialized body to the
 * GameUIController when the return code is OK and only logs otherwise.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class SkyDungeonListHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    /// <summary>
    /// The base gets null, and responses go through the GameUIController held here.
    /// </summary>
    public SkyDungeonListHandler(GameUIController controller) :
        base(null)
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
        Debug.Log("SkyDungeonListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ReturnCodes.OK)
        {
            var body = Body.DeserializeRaw<CommandBody.SkyDungeonListResponseBody>((byte[])response.Parameters[(byte)BodyKeys.ReturnValue]);
            _controller.ResponseSkyDungeonList(body);
        }
    }
}
