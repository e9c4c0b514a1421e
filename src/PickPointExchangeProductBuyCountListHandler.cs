using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Forwards a successful buy-count list reply to the controller. Any nonzero return code is only
/// logged, so the UI gets no callback on failure.
/// </summary>
public class PickPointExchangeProductBuyCountListHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PickPointExchangeProductBuyCountListHandler(GameUIController controller) : base(null)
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
        Debug.Log("PickPointExchangeProductBuyCountList::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            // Parameter key 2 carries the serialized response body. It is read only after a zero
            // return code.
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PickPointExchangeProductBuyCountListResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ResponsePickPointExchangeProductBuyCountList(data);
        }
    }
}
