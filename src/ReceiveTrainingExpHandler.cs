using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the plain training reward reply. Only success updates the controller.
/// </summary>
public class ReceiveTrainingExpHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public ReceiveTrainingExpHandler(GameUIController controller) : base(null)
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
        Debug.Log("ReceiveTrainingExpHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // The body is deserialized before the return code check, so failure replies must still
        // carry parameter 2.
        var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.ReceiveTrainingExpResponseBody>((byte[])response.Parameters[(byte)2]);
        if (response.ReturnCode == 0)
        {
            _controller.ResponseReceiveTraining(data);
        }
    }
}
