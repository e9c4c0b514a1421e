/*
 * Forwards the boss slayer event info reply to GameUIController. On OK the data parameter is
 * deserialized and handed to ReceiveBossSlayerEventInfo. Unlike the handlers that test for a
 * payload first, this one deserializes it directly, so an OK reply must carry data. Errors are
 * only logged.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class BossSlayerEventInfoHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public BossSlayerEventInfoHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.BOSS_SLAYER_EVENT_INFO;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("BossSlayerEventInfoHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			BossSlayerEventInfoResponseBody body = ClientCommon.Body.DeserializeRaw<BossSlayerEventInfoResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
			_controller.ReceiveBossSlayerEventInfo (body);
		}
	}
}
