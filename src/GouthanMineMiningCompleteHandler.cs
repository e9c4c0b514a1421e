/*
 * Handles the local mining-complete response. On success it deserializes the body and passes it to
 * ReceiveGouthanMineMiningComplete. Other return codes are only logged, so rewards, the mining
 * count and the progress bar stay unchanged.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;

public class GouthanMineMiningCompleteHandler : PhotonOperationHandler
{
    private GouthanMineController _controller;

    public GouthanMineMiningCompleteHandler(GouthanMineController controller) : base(controller)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return ((int)RCReturnCode.Success); }
    }

    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("GouthanMineMiningCompleteHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)RCReturnCode.Success)
        {
            // Unlike the enter handler, the body is deserialized without first checking it for
            // null.
            GouthanMineMiningCompleteResponseBody body = Body.DeserializeRaw<GouthanMineMiningCompleteResponseBody>((byte[])response.Parameters[(byte)(ParameterKey.CommandBody)]);

            _controller.ReceiveGouthanMineMiningComplete(body);

        }
    }
}
