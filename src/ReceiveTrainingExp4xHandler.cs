using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the 4x training reward reply. Only a zero return code reaches the controller, and
/// failures show no toast.
/// </summary>
public class ReceiveTrainingExp4xHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public ReceiveTrainingExp4xHandler(GameUIController controller) : base(null)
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

        // Parameter 2 is read on every reply, whatever the return code.
        var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.ReceiveTrainingExp4xResponseBody>((byte[])response.Parameters[(byte)2]);
        if (response.ReturnCode == 0)
        {
            _controller.ResponseReceiveTraining4x(data);
        }
    }
}
