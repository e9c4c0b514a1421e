using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the purchase-complete reply. A null argument to the controller signals failure, and the
/// return code itself is dropped.
/// </summary>
public class PurchaseProductCompleteHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PurchaseProductCompleteHandler(GameUIController controller) : base(null)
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
        Debug.Log("purchaseProductComplete::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PurchaseProductCompleteResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ReceivePurchaseProductComplete(data);
        }
        else
        {
            // The controller cannot tell failure codes apart, because only null is passed.
            _controller.ReceivePurchaseProductComplete(null);
        }
    }
}
