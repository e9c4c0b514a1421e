/*
 * Handles the gear composition reply. An OK reply is deserialized into ComposeGearResponseBody and
 * given to ResponseComposeGear. Insufficient gold calls TradeExceptionMessage with 99, the same
 * value the market handlers pass. Any other error only reaches the debug log.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class ComposeGearHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public ComposeGearHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.COMPOSE_GEAR;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("GameUIController::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			ComposeGearResponseBody body = ClientCommon.Body.DeserializeRaw<ComposeGearResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
			_controller.ResponseComposeGear (body);
		}  else if((short)ReturnValue.Error_InsufficientGold == response.ReturnCode) {
			// 골드가 모자르면 실패 메세지를 출력시킨다.
			_controller.TradeExceptionMessage (99);
		} 
	}

}
