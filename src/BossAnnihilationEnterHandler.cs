/*
 * Handles the server's reply to a boss-annihilation enter request for BossAnnihilationController.
 * On an OK reply with a non-null data payload, the raw bytes are deserialized into the enter
 * response body and passed to ReceiveBossAnnihilationEnter. Any non-OK reply sends the controller
 * back to the previous scene instead.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class BossAnnihilationEnterHandler : PhotonOperationHandler
{
	private BossAnnihilationController _controller;
	
	/// <summary>
	/// Unlike the GameUIController handlers, this one also hands its controller to the base
	/// constructor.
	/// </summary>
	public BossAnnihilationEnterHandler (BossAnnihilationController controller) : base (controller) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.BOSS_ANNIHILATION_ENTER;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("BossAnnihilationEnterHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnValue.OK) {
			if ((byte[])response.Parameters[(byte)Parameter.Data] != null) {
				BossAnnihilationEnterResponseBody body = ClientCommon.Body.DeserializeRaw<BossAnnihilationEnterResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
				_controller.ReceiveBossAnnihilationEnter (body);
			}
		} else {
			// 트렌젝션에러시 이전 씬으로 이동한다.
			_controller.MovePrevScene ();
		}
	}
}
