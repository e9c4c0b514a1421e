/*
 * Handles the server's reply to a trade inventory registration request. On success, the serialized
 * body under parameter key 2 is deserialized and handed to the UI controller. The
 * already-registered and exceeded-quantity results each ask the controller for a trade exception
 * message. Any other return code matches no case and stops after the log line.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeRegisterInventoryHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public TradeRegisterInventoryHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.TradeRegisterInventory;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("tradeRegisterInventory::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// The raw return code is cast to Result so that each outcome can be matched by name.
		switch((Result)response.ReturnCode)
		{
		case Result.Success:
            {
                CommandBody.TradeRegisterInventoryResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.TradeRegisterInventoryResponseBody>( (byte[])response.Parameters[ 2 ] );

                _controller.ResponseTradeRegisterInventory(body_deserialized_data);
                break;
            }
		// Both failure results pass the same message type constant, so the player sees one message
		// for either cause.
		case Result.TradeInventoryAlreadyRegistered:
			_controller.TradeExceptionMessage(M02_ConstValue.TRADE_EXCEPTION_MESSAGE_TYPE_200015);
			break;
		case Result.TradeInventoryExceededQuantity:
			_controller.TradeExceptionMessage(M02_ConstValue.TRADE_EXCEPTION_MESSAGE_TYPE_200015);
			break;
		}
	}
}
