/*
 * Handles the reply to the cursed dock single reward pick and, on success, passes the changed
 * slots, diamonds, picked entry id and reward gear to the game UI.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class CursedDockRewardPickHandler : PhotonOperationHandler
{
	/// <summary>
	/// The owning controller, stored typed so its InGame view can be reached.
	/// </summary>
	private InGameController _controller;

    public CursedDockRewardPickHandler(InGameController controller)
        : base(controller)
	{
		_controller = controller;
	}

	public override byte Code {
		get {
			return (byte) ClientCommandName.CLIENT_COMMAND_CURSEDDOCK_REWARD_PICK;
		}
	}

	public override void OnHandleResponse (OperationResponse response)
	{
		Debug.Log("CursedDockRewardPickHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Only return code 0 updates the UI. Failures are logged above and otherwise ignored.
		if (response.ReturnCode == 0)
		{
			var body = Body.DeserializeRaw<CommandBody.CursedDockRewardPickResponseBody>((byte[])response.Parameters[(byte)ParameterCode.CommandBodyData]);
			(_controller.ControlledView as InGame).gameUI.ResponseRewardPick(body.changedInventorySlots, body.dia, body.pickedPickEntryId, body.rewardGear);
		}
		else
		{
			// Error
		}
	}
}
