/*
 * Handles the reply to picking all sky dungeon clear rewards. On an OK return code it deserializes
 * the body and passes the changed inventory slots, dia and reward gears to the game UI of the
 * controller's view, and other codes are only logged.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class SkyDungeonClearRewardPickAllHandler : PhotonOperationHandler
{
    private InGameController _controller;

    public SkyDungeonClearRewardPickAllHandler(InGameController controller) :
        base(controller)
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

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("SkyDungeonClearRewardPickAllHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ReturnCodes.OK)
        {
            // The controller's view must be an InGame for the UI call that follows to reach its
            // gameUI.
            var body = Body.DeserializeRaw<CommandBody.SkyDungeonClearRewardPickAllResponseBody>((byte[])response.Parameters[(byte)BodyKeys.ReturnValue]);
            (_controller.ControlledView as InGame).gameUI.ResponseRewardPickAll(body.changedInventorySlots, body.dia, body.rewardGears);
        }
    }
}
