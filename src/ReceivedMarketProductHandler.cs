using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the received market product reply. Its log tag names GameUIController rather than this
/// handler, which matters when searching logs.
/// </summary>
public class ReceivedMarketProductHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public ReceivedMarketProductHandler(GameUIController controller) : base(null)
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
        Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == 0)
        {
            // The body is read only after a zero code. Failures are logged and dropped.
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.ReceivedMarketProductResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ResponseReceivedMarketProduct(data);
            
        }
    }
}
