using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the ten-product pick reply. It has the same shape as the pet handler: one controller
/// call per reply, with a null body on failure.
/// </summary>
public class PickTenProductHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PickTenProductHandler(GameUIController controller) : base(null)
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
        Debug.Log("pickTenProductBuy::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);


        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PickTenProductResponseBody>((byte[])response.Parameters[(byte)2]);
            // The body is deserialized only on success, so failure paths never touch parameter 2.
            _controller.ResponsePickTenProduct(data, response.ReturnCode);
        }
        else
        {
            _controller.ResponsePickTenProduct(null, response.ReturnCode);
        }
    }
}
