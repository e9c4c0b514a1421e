/*
 * Handles the equipment purchase reply only by writing its return code and debug message to the
 * Unity log. No body is deserialized and no controller method is called, whatever the outcome.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class BuyEquipmentProductHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public BuyEquipmentProductHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.BUY_EQUIPMENT_PRODUCT;
		}
	}

	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("BuyEquipmentProductHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
	}
}
