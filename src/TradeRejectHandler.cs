/*
 * Handles the server's reply to a trade reject request. On success, the body under parameter key 2
 * is deserialized and the UI controller is notified with no arguments. Every other return code
 * ends after the log line.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeRejectHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public TradeRejectHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.TradeReject;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("tradeReject::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// Only Result.Success has a case, so failure codes leave the switch without any call.
		switch((Result)response.ReturnCode)
		{
		case Result.Success:
            {
                CommandBody.TradeRejectResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.TradeRejectResponseBody>( (byte[])response.Parameters[ 2 ] );

                _controller.ResponseTradeReject();
                break;
            }
		}

	}
}
