/*
 * Handles the reply to claiming the trade ship's additional reward. When the return code is
 * success and parameter key 2 holds a body, the body is deserialized and passed whole to the UI
 * controller's matching response method. Other results produce nothing beyond the log line.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeShipReceiveAdditionalRewardHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public TradeShipReceiveAdditionalRewardHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.TradeShipReceiveAdditionalReward;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("TradeShipReceiveAdditionalRewardHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// The return code is tested first, so a failed reply never has its body parameter cast.
		if( response.ReturnCode == (int)Result.Success && (byte[])response.Parameters[ 2 ] != null ){
            CommandBody.TradeShipReceiveAdditionalRewardResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.TradeShipReceiveAdditionalRewardResponseBody>( (byte[])response.Parameters[ 2 ] );

            _controller.ResponseTradeShipReceiveAdditionalReward( body_deserialized_data );
        }
	}
}
