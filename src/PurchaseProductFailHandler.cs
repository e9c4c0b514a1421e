using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the purchase-fail reply. The log tag reads "purchaseProductCancel", so log lines from
/// this handler and the cancel handler look alike.
/// </summary>
public class PurchaseProductFailHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PurchaseProductFailHandler(GameUIController controller) : base(null)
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
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PurchaseProductFailResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ReceivePurchaseProductFail(data);
        }
        else
        {
            // A null body means the server returned nonzero. The code is not forwarded.
            _controller.ReceivePurchaseProductFail(null);
        }
    }
}
