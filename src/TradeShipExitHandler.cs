/*
 * Handles the reply to leaving a trade ship. When the result is success and the body parameter is
 * non-null, the body is deserialized and its continent id is handed to the controller's exit
 * handler. Anything else stops after the log line.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeShipExitHandler : PhotonOperationHandler
{
	private TradeShipController _controller;

	public TradeShipExitHandler(TradeShipController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.TradeShipExit;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("TradeShipExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // The && short-circuits, so the body parameter is cast only for successful responses.
        if( response.ReturnCode == (int)Result.Success && (byte[])response.Parameters[ 2 ] != null ){
            CommandBody.TradeShipExitResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.TradeShipExitResponseBody>((byte[])response.Parameters[2]);

            _controller.ResponseTradeShipExit( body_deserialized_data.continentId );
        }
	}
}
