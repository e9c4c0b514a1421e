using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the ping-log reply. Only a zero return code updates the controller; other codes are
/// logged and dropped.
/// </summary>
public class PingLogAddHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PingLogAddHandler(GameUIController controller) : base(null)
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
        Debug.Log("PingLogAddHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Parameter 2 is deserialized before the return code is checked, so it must be present on
        // every reply.
        var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.PingLogAddResponseBody>((byte[])response.Parameters[(byte)2]);
        if (response.ReturnCode == 0)
        {
            _controller.UpdatePingLogAdd(data);
        }
        else
        {

        }
    }
}
