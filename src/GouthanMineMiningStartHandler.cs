/*
 * Handles the local mining-start response. No body is read: a success simply calls
 * ReceiveGouthanMineMiningStart, which uses the ids stored when the command was sent. Any other
 * return code is only logged.
 */
using ClientCommon;
using UnityEngine;
using ClientCommon.PacketData;
using ClientCommon.CommandBody;

public class GouthanMineMiningStartHandler : PhotonOperationHandler
{
    private GouthanMineController _controller;
    public GouthanMineMiningStartHandler(GouthanMineController controller) : base(controller)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return ((int)RCReturnCode.Success); }
    }

    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("GouthanMineMiningStartHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == (int)RCReturnCode.Success)
        {
            _controller.ReceiveGouthanMineMiningStart();
        }
    }
}
