using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the market search reply. A failed search leaves the previous results untouched, because
/// the controller is not called.
/// </summary>
public class SearchMarketProductsHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public SearchMarketProductsHandler(GameUIController controller) : base(null)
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
        Debug.Log("SearchMarketProductsHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.SearchMarketProductsResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ResponseSearchMarketProducts(data);
        }
    }
}
