using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the cheer reply. Codes 101 and 102 return early, before any body is read.
/// </summary>
public class SendCheerHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public SendCheerHandler(GameUIController controller) : base(null)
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
        Debug.Log("SendCheerHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 101)
        {
            // Code 101 tells the controller that the target character was not found, then returns.
            _controller.NotFoundCharacter();
            return;
        }
        else if (response.ReturnCode == 102)
        {
            // Code 102 is ignored on purpose, with no toast and no controller call.
            return;
        }

        // Codes other than 0, 101 and 102 fall through and do nothing beyond logging.
        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.SendCheerResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ResponseCheer(data);
        }
    }
}
