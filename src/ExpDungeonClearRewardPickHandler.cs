/*
 * Handles the reply to picking a single reward. On ReturnCode 0 it reads parameter 2 and passes
 * the changed slot, dia, picked entry id and reward gear to the game UI; any other code is
 * ignored.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class ExpDungeonClearRewardPickHandler : PhotonOperationHandler
{
    private InGameController _controller;
    
    public ExpDungeonClearRewardPickHandler(InGameController controller)
        : base(controller)
    {
        this._controller = controller;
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
        Debug.Log("ExpDungeonClearRewardPickHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            ExpDungeonClearRewardPickResponseBody body = ClientCommon.Body.DeserializeRaw<ExpDungeonClearRewardPickResponseBody>((byte[])response.Parameters[2]);

            // The UI takes an array, so a single changed slot is wrapped in a one-element array,
            // and null is passed when no slot changed.
            PacketData.PDInventorySlot[] inventorySlots = null;

            if (body.changedInventorySlot != null)
            {
                inventorySlots = new PacketData.PDInventorySlot[1] { body.changedInventorySlot };
            }

            (this._controller.ControlledView as InGame).gameUI.ResponseRewardPick(inventorySlots, body.dia, body.pickedPickEntryId, body.rewardGear);
        }
    }
}
