/*
 * Handles the reply to a sky dungeon create request. It passes the deserialized body to the
 * GameUIController on an OK return code and only logs other codes.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class SkyDungeonCreateHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    /// <summary>
    /// The base is given null, and the GameUIController is kept in this class's own field instead.
    /// </summary>
    public SkyDungeonCreateHandler(GameUIController controller)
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
        Debug.Log("SkyDungeonCreateHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ReturnCodes.OK)
        {
            var body = Body.DeserializeRaw<CommandBody.SkyDungeonCreateResponseBody>((byte[])response.Parameters[(byte)BodyKeys.ReturnValue]);
            _controller.ResponseSkyDungeonCreate(body);
        }
    }
}
