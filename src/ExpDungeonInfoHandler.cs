/*
 * Handles the reply to the EXP_DUNGEON_INFO request. The deserialized body is handed to the
 * controller on success; other return codes produce only the log line.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class ExpDungeonInfoHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public ExpDungeonInfoHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.EXP_DUNGEON_INFO; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("ExpDungeonInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // The body is read only on success and must then be a byte array under ParameterCode.BODY.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.ExpDungeonInfoResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseExpDungeonInfo(body);
        }
    }
}
