using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the purchase-cancel reply. Every reply calls the controller once; a null argument means
/// the server returned a nonzero code.
/// </summary>
public class PurchaseProductCancelHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PurchaseProductCancelHandler(GameUIController controller) : base(null)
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
        Debug.Log("purchaseProductCancel::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PurchaseProductCancelResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ReceivePurchaseProductCancel(data);
        }
        else
        {
            // A null body here stands for any failure code. The specific code is not passed on.
            _controller.ReceivePurchaseProductCancel(null);
        }
    }

}
