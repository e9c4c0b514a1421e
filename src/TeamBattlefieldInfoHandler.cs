/*
 * Handles the reply to the team battlefield info request. A Success response has its Body bytes
 * deserialized into a TeamBattlefieldInfoResponseBody, which is passed to
 * ResponseTeamBattlefieldInfo. Any other return code is only written to the log.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TeamBattlefieldInfoHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TeamBattlefieldInfoHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TeamBattlefieldInfo;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("TeamBattlefieldInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            // The body type matches the operation code that the Code property returns.
            TeamBattlefieldInfoResponseBody body = Body.DeserializeRaw<TeamBattlefieldInfoResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ResponseTeamBattlefieldInfo(body);
        }
        else
        {

        }
    }
}
