/*
 * Handles the ArrangeInventory reply. On Success only the inventorySlots list from the
 * deserialized body reaches the UI controller; on CannotProceedRequest a localized toast is shown
 * through the controller's view instead. Other codes are logged only.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ArrangeInventoryHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public ArrangeInventoryHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.ArrangeInventory;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("ArrangeInventoryHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == (short)ReturnCodes.Success)
        {
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            ArrangeInventoryResponseBody body = Body.DeserializeRaw<ArrangeInventoryResponseBody>(rawBody);
            // Just the slot list is passed, so any other body fields are dropped at this point.
            _controller.ResponseArrangeInventory(body.inventorySlots);
        }
        else if (response.ReturnCode == (short)ReturnCodes.CannotProceedRequest)	// Toast: 현재 수행이 불가능한 액션입니다.
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);
        }
	}
}
