/*
 * Routes the market product purchase reply to GameUIController by return code. OK hands the
 * deserialized body to ResponseBuyMarketProduct. A missing product and an unsupported gold-cost
 * product both go to NotFoundProduct, and insufficient gold goes to TradeExceptionMessage. Any
 * other error code is only logged.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class BuyMarketProductHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public BuyMarketProductHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.BUY_MARKET_PRODUCT;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("BuyMarketProductHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			BuyMarketProductResponseBody body = ClientCommon.Body.DeserializeRaw<BuyMarketProductResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
			_controller.ResponseBuyMarketProduct (body);
		} else if((short)ReturnValue.Error_MarketProductNotFound == response.ReturnCode ||
						(short)ReturnValue.Error_GoldCostMarketProductNotSupported == response.ReturnCode) {
			// 거래가 이미 마감되었으므로 거래 정보를 갱신합니다.
			_controller.NotFoundProduct ();
		} else if((short)ReturnValue.Error_InsufficientGold == response.ReturnCode) {
			// The cancel and compose handlers pass this same argument, 99, for their own failure
			// codes.
			_controller.TradeExceptionMessage (99); 
		}
	}

}
