/*
 * Forwards the boss-annihilation info reply to GameUIController. An OK reply whose data parameter
 * is present is deserialized into BossAnnihilationInfoResponseBody and passed to
 * ResponseBossAnnihilationInfo. An error reply or a missing payload produces only the debug log
 * line, so the UI is not called in those cases.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class BossAnnihilationInfoHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public BossAnnihilationInfoHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.BOSS_ANNIHILATION_INFO;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("BossAnnihilationInfoHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			if ((byte[])response.Parameters[(byte)Parameter.Data] != null) {
				BossAnnihilationInfoResponseBody body = ClientCommon.Body.DeserializeRaw<BossAnnihilationInfoResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
				_controller.ResponseBossAnnihilationInfo (body);
			}
		}
	}
}
