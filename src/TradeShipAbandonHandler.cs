/*
 * Handles the reply to abandoning a trade ship run, acting only when the code is success and a
 * body is present. It then pushes the body's account hero into the game UI and tells the
 * controller to exit to the body's continent. Finally it opens a training-fail popup with the
 * body's exp, gold and point rewards and a localized text. The game UI is reached by casting the
 * controller's view to InGame.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeShipAbandonHandler : PhotonOperationHandler
{
	private TradeShipController _controller;

	public TradeShipAbandonHandler(TradeShipController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.TradeShipAbandon;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("TradeShipAbandonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

	    // Both conditions must hold; a body with a failure code, or success without a body,
	    // changes nothing.
	    if( (byte[])response.Parameters[ 2 ] != null && response.ReturnCode == (int)Result.Success ){

            CommandBody.TradeShipAbandonResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.TradeShipAbandonResponseBody>( (byte[])response.Parameters[ 2 ] );

            (_controller.ControlledView as InGame).gameUI.UpdateAccountHero( body_deserialized_data.myAccountHero );
            // The hero is updated before the exit call, and the reward popup is opened last.
            _controller.ResponseTradeShipExit( body_deserialized_data.continentId );
            (_controller.ControlledView as InGame).gameUI.OpenTrainingFailPopup( body_deserialized_data.rewardExp, body_deserialized_data.rewardOwnGold, body_deserialized_data.point, Config.instance.Dic["A28_TXT_046"] );    //이탈안내 텍스트
        }
	}
}
