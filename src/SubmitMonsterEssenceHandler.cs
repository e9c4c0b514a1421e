using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the monster essence submission reply. Success updates the controller, and code 101 shows
/// a toast.
/// </summary>
public class SubmitMonsterEssenceHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public SubmitMonsterEssenceHandler(GameUIController controller) : base(null)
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
        Debug.Log("SubmitMonsterEssence::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // The body is read before the return code is checked, so failure replies must still carry
        // parameter 2.
        var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.SubmitMonsterEssenceResponseBody>((byte[])response.Parameters[(byte)2]);
        if (response.ReturnCode == 0)
        {
            _controller.ResponseSubmitMonsterEssence(data);
        }
        else if (response.ReturnCode == 101)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }
}
