using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the point-exchange purchase reply. Success, the 103 code and every other failure each
/// take a separate UI path.
/// </summary>
public class PickPointExchangeProductBuyHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PickPointExchangeProductBuyHandler(GameUIController controller) : base(null)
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
        Debug.Log("pickPointExchangeProductBuy::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);


        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PickPointExchangeProductBuyResponseBody>((byte[])response.Parameters[(byte)2]);
            // Minus one is passed as the code on success, not the zero return code.
            _controller.ResponsePickPointExchangeProductBuy(data, -1);
        }
        else if( response.ReturnCode == 103 )
        {
            // Return code 103 shows a toast only. The controller is not called, so any state it
            // resets on failure stays as it is.
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
        else
        {
            // Other failures pass a null body along with the server code. The controller must
            // handle a null body here.
            _controller.ResponsePickPointExchangeProductBuy(null, response.ReturnCode);
        }
    }

}
