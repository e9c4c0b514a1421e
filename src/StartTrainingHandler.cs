using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the training start reply. The controller takes no arguments, so the body is read but not
/// passed on.
/// </summary>
public class StartTrainingHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public StartTrainingHandler(GameUIController controller) : base(null)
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

    /**
     * 응답을 받으면 실행 된다.
     * */
    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("StartTrainingHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Parameter 2 must be present on every reply, because it is read before the code check.
        var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.StartTrainingResponseBody>((byte[])response.Parameters[(byte)2]);
        if (response.ReturnCode == 0)
        {
            _controller.ResponseStartTraining();
        }
    }
}
