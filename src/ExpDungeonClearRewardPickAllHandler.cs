/*
 * Handles the reply to picking all rewards. On ReturnCode 0 it reads parameter 2 and gives the
 * changed inventory slots, dia and reward gears to the game UI; any other code is ignored.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class ExpDungeonClearRewardPickAllHandler : PhotonOperationHandler
{
    /// <summary>
    /// Keeps the constructor's InGameController in its own type, so ControlledView can be reached
    /// directly.
    /// </summary>
    private InGameController _controller;   

    public ExpDungeonClearRewardPickAllHandler(InGameController controller)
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
        Debug.Log("ExpDungeonClearRewardPickAllHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            ExpDungeonClearRewardPickAllResponseBody body = ClientCommon.Body.DeserializeRaw<ExpDungeonClearRewardPickAllResponseBody>((byte[])response.Parameters[2]);
            
            (this._controller.ControlledView as InGame).gameUI.ResponseRewardPickAll(body.changedInventorySlots, body.dia, body.rewardGears);    
        }
    }
}
