/*
 * Receives the reply to the command that takes a single Fallen City reward, and passes the changed
 * inventory slots, the dia amount, the picked entry id and the reward gear to the game UI of the
 * InGame view.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class FallenCityRewardPickHandler : PhotonOperationHandler
{
    private InGameController _controller;
    public FallenCityRewardPickHandler(InGameController controller)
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
        Debug.Log("FallenCityRewardPickHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // A failure stops after the log line, so the UI is left unchanged.
        if (response.ReturnCode == (short)ReturnCode.OK)
        {
            FallenCityRewardPickResponseBody body = Body.DeserializeRaw<FallenCityRewardPickResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
            (_controller.ControlledView as InGame).gameUI.ResponseRewardPick(body.changedInventorySlots, body.dia, body.pickedPickEntryId, body.rewardGear);
        }
    }
}
