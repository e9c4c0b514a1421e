using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the purchase product list reply. Only success reaches the controller; failures leave the
/// list as it was.
/// </summary>
public class PurchaseProductListHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PurchaseProductListHandler(GameUIController controller) : base(null)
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
        Debug.Log("PurchaseProductListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PurchaseProductListResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ResponsePurchaseProductList(data);
        }
    }
}
