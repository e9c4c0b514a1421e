/*
 * Handles the reply to the team battlefield exit operation. On Success the Body parameter is
 * deserialized into a TeamBattlefieldExitResponseBody and handed to ResponseTeamBattlefieldExit. A
 * failed response, including NotAllowedWarp, does not reach the controller.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TeamBattlefieldExitHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TeamBattlefieldExitHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TeamBattlefieldExit;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("TeamBattlefieldExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            // Deserializing happens only on the Success path, so failure replies are never parsed.
            TeamBattlefieldExitResponseBody body = Body.DeserializeRaw<TeamBattlefieldExitResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ResponseTeamBattlefieldExit(body);
        }
        else
        {
            switch (response.ReturnCode)
            {
                case (short)ProtocolCode.ReturnCode.NotAllowedWarp:
                    break;
            }
        }
    }
}
