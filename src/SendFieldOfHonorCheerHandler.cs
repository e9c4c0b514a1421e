using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the Field of Honor ranking cheer reply. Only success reaches the controller.
/// </summary>
public class SendFieldOfHonorCheerHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public SendFieldOfHonorCheerHandler(GameUIController controller) : base(null)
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
        Debug.Log("SendFieldOfHonorCheerHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            // The body type is the ranking cheer body, which differs from the handler's name.
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.SendFieldOfHonorRankingCheerResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ResponseSendFieldOfHonorRankingCheer(data);
        }
        else
        {
        }
    }
}
