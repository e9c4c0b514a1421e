using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the inventory sale reply. Success updates the controller, code 101 shows a toast, and
/// other codes are only logged.
/// </summary>
public class SellInventoryItemHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public SellInventoryItemHandler(GameUIController controller) : base(null)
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
        Debug.Log("SellInventoryItemHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Parameter 2 is read before the code check, so failure replies must still carry it.
        var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.SellInventoryItemResponseBody>((byte[])response.Parameters[(byte)2]);
        if (response.ReturnCode == 0)
        {
            _controller.ResponseSellInventoryItem(data);
        }
        else if( 101 == response.ReturnCode )
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }
}
