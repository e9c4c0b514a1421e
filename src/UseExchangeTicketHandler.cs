/*
 * Handles the reply to the use exchange ticket operation by switching on the result. Success
 * deserializes the body and passes it to the UI controller. Three failure cases each show their
 * own feedback: a trade exception message for a lacking normal ticket, and localized toasts for
 * the total level restriction and for a lack of space in the target's inventory. Unlisted codes
 * are only logged.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseExchangeTicketHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UseExchangeTicketHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseExchangeTicket;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("UseExchangeTicketHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);	

		// The body is read only inside the success case; failure cases show messages without
		// touching it.
		switch((Result)response.ReturnCode)
		{
		case Result.Success:
            {
                CommandBody.UseExchangeTicketResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseExchangeTicketResponseBody>( (byte[])response.Parameters[ 2 ] );

                _controller.ResponseUseExchangeTicket(body_deserialized_data);
                break;
            }
		// The failure is shown through the trade exception message path with its own message type
		// constant.
		case Result.TradeNormalTicketLack:
			_controller.TradeExceptionMessage(M02_ConstValue.TRADE_EXCEPTION_MESSAGE_TYPE_400025);
			break;
		// These two cases call the controller's own DisplayToastMessage rather than going through
		// its _view.
		case Result.TotalLevelRestrictTrade:
			_controller.DisplayToastMessage(Config.instance.Dic["A35_TXT_065"]);	//전체 레벨 110 미만  인벤토리창 버튼
			break;
		case Result.TargetInventoryLack:
			_controller.DisplayToastMessage(Config.instance.Dic["A06_TXT_015"]);	//상대방 인벤토리 부족
			break;
		}
	}
}
