using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the stat auto-distribution reply. The controller is updated whatever the return code.
/// </summary>
public class SetStatAutoDistributionHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public SetStatAutoDistributionHandler(GameUIController controller) : base(null)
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
        Debug.Log("SetStatAutoDistributionHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // The null check avoids casting a missing body. The deserialized data is not used
        // afterwards.
        if ( response.Parameters[(byte)2] != null )
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.SetStatAutoDistributionResponseBody>((byte[])response.Parameters[(byte)2]);
        }
        // This runs even when there is no body or the return code is nonzero.
        _controller.UpdateStatAutoDistribution();
    }
}
