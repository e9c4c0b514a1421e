using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the warehouse withdrawal reply. The controller is called on every return code, including
/// 102.
/// </summary>
public class PickWarehouseWithdrawItemHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PickWarehouseWithdrawItemHandler(GameUIController controller) : base(null)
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
        Debug.Log("pickWarehouseWithdrawItem::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);


        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PickWarehouseWithdrawItemResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ResponsePickWarehouseWithdrawItem(data, response.ReturnCode);
        }
        else if (response.ReturnCode == 102)
        {
            // The toast is shown before the controller call, so code 102 both shows the message
            // and runs the controller's failure handling.
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
            _controller.ResponsePickWarehouseWithdrawItem(null, response.ReturnCode);
        }
        else
        {
            // Any other failure skips the toast but still delivers a null body and the code.
            _controller.ResponsePickWarehouseWithdrawItem(null, response.ReturnCode);
        }
    }
}
