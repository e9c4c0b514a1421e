using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the ten-costume pick reply. Unlike the other ten-pick handlers, failures never reach the
/// controller.
/// </summary>
public class PickTenCostumeHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PickTenCostumeHandler(GameUIController controller) : base(null)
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
        Debug.Log("PickTenCostumeHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);


        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PickTenCostumeResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ResponsePickTenCostume(data);
        }
        else if(response.ReturnCode == 101)
        {
            // Codes 101 and 102 map to different toast keys. Any other nonzero code is only logged
            // and produces no UI feedback.
            _controller._view.DisplayToastMessage(Config.instance.Dic["A21_TXT_061"], 0, ToastPosition.Center);
        }
        else if (response.ReturnCode == 102)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A28_TXT_139"], 0, ToastPosition.Center);
        }
        else
        {
        }
    }
}
