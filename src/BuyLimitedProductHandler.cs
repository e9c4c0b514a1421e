/*
 * Passes the limited product purchase reply to GameUIController.ResponseBuyLimitedProduct in every
 * case. An OK reply sends the deserialized body with the return code. Any error sends null with
 * the return code, so the controller tells the outcomes apart by the code and must accept a null
 * body.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;
using UnityEngine;

public class BuyLimitedProductHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public BuyLimitedProductHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.BUY_LIMITED_PRODUCT;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("BuyLimitedProduct::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			BuyLimitedProductResponseBody body = ClientCommon.Body.DeserializeRaw<BuyLimitedProductResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
			_controller.ResponseBuyLimitedProduct (body, response.ReturnCode);
		} else {
			_controller.ResponseBuyLimitedProduct (null, response.ReturnCode);
		}
	}

}
