/*
 * Handles the reply to entering a team battlefield. On Success the Body parameter is deserialized
 * and passed to ResponseTeamBattlefieldEnter. Then, when the auto-battle base setting is on, the
 * selected play character is flagged as teleporting. On any failure the controller first moves
 * back to the previous scene, before the return code is examined, so every rejection ends in that
 * scene change, whether its code is listed in the switch or not.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TeamBattlefieldEnterHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TeamBattlefieldEnterHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TeamBattlefieldEnter;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("TeamBattlefieldEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            TeamBattlefieldEnterResponseBody body = Body.DeserializeRaw<TeamBattlefieldEnterResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ResponseTeamBattlefieldEnter(body);

            // The flag is set only after ResponseTeamBattlefieldEnter has run, so the controller's
            // entry handling sees the character before IsTeleport is changed.
            if (Config.instance.GameConfig.AutoBattleBaseSetting == true)
            {
                Config.instance.SelectedPlayCharacter.IsTeleport = true;
            }
        }
        else
        {
            // Runs ahead of the switch and for every non-Success code, including codes the switch
            // does not list.
            _controller.MovePrevScene();

            switch (response.ReturnCode)
            {
                /// <summary>
                /// (Team Battlefield 전용) 입장에 필요한 레벨 제한으로 입장 실패
                /// </summary>
                case (short)ProtocolCode.ReturnCode.NotAllowedTeamBattlefieldLevelLimit:
                    break;

                /// <summary>
                /// (Team Battlefield 전용) 입장에 필요한 합의 레벨 제한으로 입장 실패
                /// </summary>
                case (short)ProtocolCode.ReturnCode.NotAllowedTeamBattlefieldUnionLevelLimit:
                    break;

                /// <summary>
                /// (Team Battlefield 전용) 입장에 필요한 레벨 제한으로 입장 실패
                /// </summary>
                case (short)ProtocolCode.ReturnCode.NotAllowedTeamBattlefieldRelationLevelLimit:
                    break;

                case (short)ProtocolCode.ReturnCode.NotPermittedOperation:
                    break;
            }
        }
    }
}
