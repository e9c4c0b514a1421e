/*
 * Handles the shop product purchase reply. OK passes the deserialized body and the return code to
 * ResponseBuyProduct. A sold-out error shows only a toast and does not call the controller. Every
 * other error calls ResponseBuyProduct with a null body and the code, so that method must cope
 * with null.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;
using UnityEngine;

public class BuyProductHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public BuyProductHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.BUY_PRODUCT;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("BuyProduct::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			BuyProductResponseBody body = ClientCommon.Body.DeserializeRaw<BuyProductResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
			_controller.ResponseBuyProduct (body, response.ReturnCode);
		}  else if((short)ReturnValue.Error_ShopProductSoldOut == response.ReturnCode) {
			// 주문량이 너무 많아서 품절되었다.
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		} else {
			_controller.ResponseBuyProduct (null, response.ReturnCode);
		}
	}

}
