using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the purchase-begin reply through two controller overloads: one takes the body on
/// success, the other takes only the code.
/// </summary>
public class PurchaseProductBeginHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PurchaseProductBeginHandler(GameUIController controller) : base(null)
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
        Debug.Log("PurchaseProductBegin::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PurchaseProductBeginResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ReceivePurchaseProductBegin(data);
        }
        else
        {
            // Failure uses the code-only overload, so no null body is passed on this path.
            _controller.ReceivePurchaseProductBegin(response.ReturnCode);
        }
    }
}
