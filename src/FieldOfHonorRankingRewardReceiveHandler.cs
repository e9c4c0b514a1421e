/*
 * Handles the field of honor ranking reward claim reply. Success passes the deserialized body to
 * the controller. A failure reply shows no message to the player and is only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class FieldOfHonorRankingRewardReceiveHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public FieldOfHonorRankingRewardReceiveHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.FIELDOFHONOR_RANKING_REWARD_RECEIVE; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("FieldOfHonorRankingRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // The body is read only on success and must then be a byte array under ParameterCode.BODY.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.FieldOfHonorRankingRewardReceiveResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseFieldOfHonorRankingRewardReceive(body);
        }
        else
        {

        }
    }
}
