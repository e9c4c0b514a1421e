/*
 * Receives the server-pushed event announcing that the boss slayer event ranking is decided. The
 * event's data parameter is deserialized without checking the event code. Only its ranking field
 * is passed to GameUIController.EventBossSlayerEventRankingDetermined.
 */
using ClientCommon;
using LitJson;

public class BossSlayerEventRankingDeterminedEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	
	public BossSlayerEventRankingDeterminedEventHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}
	
	public override byte Code {
		get {
			return Protocol.BOSS_SLAYER_EVENT_RANKING_DETERMINED_EVENT;
		}
	}
	
	/// <summary>
	/// SubCode only defers to the base class, so it adds no filtering of its own.
	/// </summary>
	public override int? SubCode {
		get {
			return base.SubCode;
		}
	}

	public override void OnHandleEvent (ExitGames.Client.Photon.EventData eventData) {
		UnityEngine.Debug.Log ("BossSlayerEventRankingDeterminedEvent::OnHandleEvent : " + eventData.Code );
		ClientCommon.ServerEventBody.SEBBossSlayerEventRankingDeterminedEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBBossSlayerEventRankingDeterminedEventBody> ((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);
		_controller.EventBossSlayerEventRankingDetermined (body.ranking);
	}
}
