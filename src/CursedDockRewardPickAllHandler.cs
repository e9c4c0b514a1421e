/*
 * Handles the reply to the cursed dock pick-all-rewards command and, on success, passes the
 * changed inventory slots, diamonds and reward gears to the game UI.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class CursedDockRewardPickAllHandler : PhotonOperationHandler
{
	/// <summary>
	/// This is kept as InGameController so the view can be reached without casting the base
	/// Controller.
	/// </summary>
	private InGameController _controller;

    public CursedDockRewardPickAllHandler(InGameController controller)
        : base(controller)
	{
		_controller = controller;
	}

	public override byte Code {
		get {
			return (byte) ClientCommandName.CLIENT_COMMAND_CURSEDDOCK_REWARD_PICK_ALL;
		}
	}

	public override void OnHandleResponse (OperationResponse response)
	{
		Debug.Log("CursedDockRewardPickAllHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Return code 0 is success. Any other code leaves the inventory and the UI untouched.
		if (response.ReturnCode == 0)
		{
			var body = Body.DeserializeRaw<CommandBody.CursedDockRewardPickAllResponseBody>((byte[])response.Parameters[(byte)ParameterCode.CommandBodyData]);
			(_controller.ControlledView as InGame).gameUI.ResponseRewardPickAll(body.changedInventorySlots, body.dia, body.rewardGears);
		}
		else
		{
			// Error
		}
	}
}
