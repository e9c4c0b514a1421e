/*
 * Handles the server's reply to a sky dungeon abandon request. The result is always logged. Only
 * an OK return code has its payload deserialized and passed to the SkyDungeonController given at
 * construction, and any other code is only logged.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class SkyDungeonAbandonHandler : PhotonOperationHandler
{
    private SkyDungeonController _controller;

    public SkyDungeonAbandonHandler(SkyDungeonController controller) :
        base(controller)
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
        Debug.Log("SkyDungeonAbandonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ReturnCodes.OK)
        {
            // The payload arrives as a raw byte array under the ReturnValue key.
            var body = Body.DeserializeRaw<CommandBody.SkyDungeonAbandonResponseBody>((byte[])response.Parameters[(byte)BodyKeys.ReturnValue]);
            _controller.ReceiveSkyDungeonAbandonCommand(body);
        }
    }
}
