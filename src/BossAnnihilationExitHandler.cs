/*
 * Handles the reply to a boss-annihilation exit request. Only an OK reply with a data payload has
 * an effect: the body is deserialized, and its continentId and hp go to
 * BossAnnihilationController.HandleBossAnnihilationExit. Error replies are logged and otherwise
 * ignored.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class BossAnnihilationExitHandler : PhotonOperationHandler
{
	private BossAnnihilationController _controller;
	
	public BossAnnihilationExitHandler (BossAnnihilationController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.BOSS_ANNIHILATION_EXIT;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("BossAnnihilationExitHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			if ((byte[])response.Parameters[(byte)Parameter.Data] != null) {
				BossAnnihilationExitResponseBody body = ClientCommon.Body.DeserializeRaw<BossAnnihilationExitResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
				_controller.HandleBossAnnihilationExit (body.continentId, body.hp);
			}
		}
	}
}
