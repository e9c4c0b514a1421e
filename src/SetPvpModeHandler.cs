using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the PvP mode change reply. The controller is updated only on a zero return code.
/// </summary>
public class SetPvpModeHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public SetPvpModeHandler(GameUIController controller) : base(null)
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
        Debug.Log("SetPvpModeHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Parameter 2 is read on every reply, before the return code is checked.
        var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.SetPvpModeResponseBody>((byte[])response.Parameters[(byte)2]);
        if (response.ReturnCode == 0)
        {
            _controller.ResponseSetPvpMode(data);
        }
    }
}
