using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the single pick reply. On success it passes the real return code, which is always zero
/// there.
/// </summary>
public class PickProductHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PickProductHandler(GameUIController controller) : base(null)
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
        Debug.Log("pickProductBuy::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);


        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PickProductResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ResponsePickProduct(data, response.ReturnCode);
        }
        else if (response.ReturnCode == 102)
        {
            // Code 102 shows the same toast text as the exchange handler's 103. The controller is
            // not called on this path.
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
        else
        {
            // Every other failure reaches the controller with a null body and the server's code.
            _controller.ResponsePickProduct(null, response.ReturnCode);
        }
    }
}
