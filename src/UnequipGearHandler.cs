/*
 * Handles the reply to unequipping gear. The body is deserialized before the return code is
 * checked. On success, the controller receives only the body's inventory slot number. On
 * HaveNotSealSlot, a localized toast is shown through the controller's view. Other codes are only
 * logged.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UnequipGearHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UnequipGearHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UnequipGear;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("UnequipGearHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);	

		// This runs ahead of the return code check, so deserialization is attempted for every
		// reply, not just successes.
		CommandBody.UnequipGearResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UnequipGearResponseBody>((byte[])response.Parameters[ 2 ]);

		if(response.ReturnCode == (int)Result.Success)
		{
			// Of the whole body, only the inventory slot number is forwarded.
			_controller.ResponseUnequipGear(body_deserialized_data.inventorySlotNo);
		}
		else if(response.ReturnCode == (int)Result.HaveNotSealSlot)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
		}
	}
}
