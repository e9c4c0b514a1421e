/*
 * Handles the reply to abandoning a team battlefield. On Success the Body parameter is
 * deserialized into a TeamBattlefieldAbandonResponseBody and given to
 * ResponseTeamBattlefieldAbandon. A failed response does not call the controller; its return code
 * appears only in the log line.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TeamBattlefieldAbandonHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TeamBattlefieldAbandonHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TeamBattlefieldAbandon;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("TeamBattlefieldAbandonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            // The Body bytes come from the Parameters dictionary under the Body key and are cast
            // to byte[] for DeserializeRaw.
            TeamBattlefieldAbandonResponseBody body = Body.DeserializeRaw<TeamBattlefieldAbandonResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ResponseTeamBattlefieldAbandon(body);
        }
        else
        {
            // The switch compares the return code, after it has been logged, against three
            // warp-related codes.
            switch (response.ReturnCode)
            {
                // 다른사람이 있는 곳으로는 갈수 없음
                case (short)ProtocolCode.ReturnCode.NotAllowedWarp:
                    break;
                case (short)ProtocolCode.ReturnCode.UnknownWarpLocation:
                    break;
                case (short)ProtocolCode.ReturnCode.NormalLocation:
                    break;
            }
        }
    }
}
