/*
 * Handles the reply to a trade ship info request. A success code with a non-null body causes the
 * deserialized body to be passed whole to the UI controller. Other outcomes are only logged.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeShipInfoHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public TradeShipInfoHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.TradeShipInfo;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("TradeShipInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// Both checks must pass, so a success without body data is ignored just like a failure.
		if( response.ReturnCode == (int)Result.Success && (byte[])response.Parameters[ 2 ] != null ){
            CommandBody.TradeShipInfoResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.TradeShipInfoResponseBody>( (byte[])response.Parameters[ 2 ] );

            _controller.ResponseTradeShipInfo( body_deserialized_data );
        }
	}
}
