/*
 * Handles the enter response. On success it deserializes the command body, if one is present, and
 * passes it to ReceiveGouthanMineEnter. Any other return code sends the player back through
 * MovePrevScene.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;

public class GouthanMineEnterHandler : PhotonOperationHandler
{
    private GouthanMineController _controller;

    public GouthanMineEnterHandler(GouthanMineController controller) : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return ((int)RCReturnCode.Success); }
    }

    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("GouthanMineEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)RCReturnCode.Success)
        {
            // A success with a null body skips all mine setup without leaving the scene.
            if ((byte[])response.Parameters[(byte)(ParameterKey.CommandBody)] != null)
            {
                GouthanMineEnterResponseBody body = Body.DeserializeRaw<GouthanMineEnterResponseBody>((byte[])response.Parameters[(byte)(ParameterKey.CommandBody)]);

                _controller.ReceiveGouthanMineEnter(body);

            }
        }
        else
        {
            _controller.MovePrevScene();
        }
    }
}
