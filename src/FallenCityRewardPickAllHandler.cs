/*
 * Receives the reply to the command that takes all Fallen City rewards at once, and passes the
 * changed inventory slots, the dia amount and the reward gears to the game UI of the InGame view.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class FallenCityRewardPickAllHandler : PhotonOperationHandler
{
    private InGameController _controller;
    public FallenCityRewardPickAllHandler(InGameController controller)
        : base(controller)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)Operation.SendCommand; }
    }

    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("FallenCityRewardPickAllHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // Only OK replies update the UI; any other code is only logged above.
        if (response.ReturnCode == (short)ReturnCode.OK)
        {
            FallenCityRewardPickAllResponseBody body = Body.DeserializeRaw<FallenCityRewardPickAllResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
            (_controller.ControlledView as InGame).gameUI.ResponseRewardPickAll(body.changedInventorySlots, body.dia, body.rewardGears);
        }
    }
}
