using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the doubled training reward reply. Its log tag is the same as the plain and 4x
/// handlers', so logs do not tell them apart.
/// </summary>
public class ReceiveTrainingExp2xHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public ReceiveTrainingExp2xHandler(GameUIController controller) : base(null)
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

        // Deserialization runs before the code check, so parameter 2 must be present even on
        // failure.
        var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.ReceiveTrainingExp2xResponseBody>((byte[])response.Parameters[(byte)2]);
        if (response.ReturnCode == 0)
        {
            _controller.ResponseReceiveTraining2x(data);
        }
        else if (101 == response.ReturnCode)
        {
            // Code 101 shows a toast. Other nonzero codes are only logged.
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }
}
