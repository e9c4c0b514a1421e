/*
 * Handles the field of honor challenge reply. On success it records the target account hero in the
 * shared Config instance and then hands the body to the controller; return code 103 calls the
 * controller's challenge exception path instead.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class FieldOfHonorChallengeHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public FieldOfHonorChallengeHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.FIELDOFHONOR_CHALLENGE; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("FieldOfHonor::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.FieldOfHonorChallengeResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            // Set before the controller runs, so code reached from ResponseFieldOfHonorChallenge
            // can read the target account hero from Config.
            Config.instance.FieldOfHonor.TargetAccountHero = body.targetAccountHero;
            _controller.ResponseFieldOfHonorChallenge(body);

        }
        else if (response.ReturnCode == 103)
        {
            _controller.ExceptionFieldOfHonorChallenge();
        }
    }
}
