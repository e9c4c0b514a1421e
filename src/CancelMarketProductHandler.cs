/*
 * Handles the reply to cancelling a market listing. OK hands the deserialized body to
 * ResponseCancelMarketProduct, and a not-found listing triggers NotFoundProduct. A not-owner error
 * calls TradeExceptionMessage with 99, the value the buy and compose handlers also use. Other
 * error codes are only logged, and the controller gets no response for them.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class CancelMarketProductHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public CancelMarketProductHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.CANCEL_MARKET_PRODUCT;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("CancelMarketProductHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			CancelMarketProductResponseBody body = ClientCommon.Body.DeserializeRaw<CancelMarketProductResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
			_controller.ResponseCancelMarketProduct (body);
		}  else if((short)ReturnValue.Error_MarketProductNotFound == response.ReturnCode) {
			// 이미 구매되었거나 거래가 마감되었으므로 거래 정보를 갱신합니다.
			_controller.NotFoundProduct ();
		} else if((short)ReturnValue.Error_NotIsMarketProductOwner == response.ReturnCode) {
			_controller.TradeExceptionMessage (99);
		}
	}

}
