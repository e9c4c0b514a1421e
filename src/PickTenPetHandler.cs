using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the ten-pet pick reply. Every reply calls the controller exactly once, with a null body
/// on failure.
/// </summary>
public class PickTenPetHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PickTenPetHandler(GameUIController controller) : base(null)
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
        Debug.Log("PickTenPetHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);


        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PickTenPetResponseBody>((byte[])response.Parameters[(byte)2]);
            // On success the return code passed is zero, so the controller can tell success from
            // failure by the code alone.
            _controller.ResponsePickTenPet(data, response.ReturnCode);
        }
        else
        {
            _controller.ResponsePickTenPet(null, response.ReturnCode);
        }
    }
}
