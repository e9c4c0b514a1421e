/*
 * Handles the reply to picking one sky dungeon clear reward. On an OK return code it passes the
 * result to the game UI of the controller's InGame view, and other codes are only logged.
 */
using ClientCommon;
using ClientCommon.PacketData;
using ExitGames.Client.Photon;
using UnityEngine;

public class SkyDungeonClearRewardPickHandler : PhotonOperationHandler
{
    private InGameController _controller;

    public SkyDungeonClearRewardPickHandler(InGameController controller) :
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
        Debug.Log("SkyDungeonClearRewardPickHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ReturnCodes.OK)
        {
            var body = Body.DeserializeRaw<CommandBody.SkyDungeonClearRewardPickResponseBody>((byte[])response.Parameters[(byte)BodyKeys.ReturnValue]);
            // The UI call takes an array, so a single changed slot is wrapped in a one-element
            // array. When the response carries no changed slot, null is passed instead of an empty
            // array.
            PDInventorySlot[] slots = null;
            if (body.changedInventorySlot != null)
            {
                slots = new PDInventorySlot[1];
                slots [0] = body.changedInventorySlot;
            }

            (_controller.ControlledView as InGame).gameUI.ResponseRewardPick(slots, body.dia, body.pickedPickEntryId, body.rewardGear);
        }
    }
}
