/*
 * Processes the server's reply to a guild product purchase. Each reply is logged with its return
 * code and debug message. An OK reply has its Body parameter deserialized and handed to the
 * controller, a no-guild code shows a toast, and every other code goes to the controller's failure
 * method.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class GuildProductBuyHandler : PhotonOperationHandler {

	GameUIController _controller;

	public GuildProductBuyHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code{
		get{ return GameOperationCode.GuildProductBuy; }
	}
	
	public override void OnHandleResponse(OperationResponse response){
		Debug.Log("GuildProductBuyHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)ReturnValue.OK) {
			GuildProductBuyResponseBody body = Body.DeserializeRaw<GuildProductBuyResponseBody>((byte[])response.Parameters[ParameterKey.Body]);
			_controller.ResponseGuildProductBuy(body);
		} else if (response.ReturnCode == (short)ReturnValue.Error_NoBelongGuild) {
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		} else {
			// Passes the raw short code so the controller can tell the remaining failure codes
			// apart.
			_controller.GuildProductBuyFail (response.ReturnCode);
		}
	}
}
