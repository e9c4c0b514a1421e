/*
 * Forwards the charge master event info reply to GameUIController. On OK the data parameter is
 * deserialized straight into ChargeMasterEventInfoResponseBody, with no null check, and given to
 * ReceiveChargeMasterEventInfo. Error replies only reach the debug log and leave the UI untouched.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class ChargeMasterEventInfoHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public ChargeMasterEventInfoHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.CHARGE_MASTER_EVENT_INFO;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("ChargeMasterEventInfoHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			ChargeMasterEventInfoResponseBody body = ClientCommon.Body.DeserializeRaw<ChargeMasterEventInfoResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
			_controller.ReceiveChargeMasterEventInfo (body);
		}
	}
}
