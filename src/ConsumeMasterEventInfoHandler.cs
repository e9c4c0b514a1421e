/*
 * Forwards the consume master event info reply to GameUIController. On OK the data parameter is
 * deserialized directly, with no null check, into ConsumeMasterEventInfoResponseBody and given to
 * ReceiveConsumeMasterEventInfo. Errors only produce the debug log line.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class ConsumeMasterEventInfoHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public ConsumeMasterEventInfoHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.CONSUME_MASTER_EVENT_INFO;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("ConsumeMasterEventInfoHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			ConsumeMasterEventInfoResponseBody body = ClientCommon.Body.DeserializeRaw<ConsumeMasterEventInfoResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
			_controller.ReceiveConsumeMasterEventInfo (body);
		}
	}
}
