/*
 * Receives the server-pushed event that fixes the consume master event ranking. The data parameter
 * is deserialized as SEBConsumeMasterEventRankingDeterminedEventBody without checking
 * eventData.Code. Only its ranking field is forwarded to
 * GameUIController.EventConsumeMasterEventRankingDetermined.
 */
using ClientCommon;
using LitJson;

public class ConsumeMasterEventRankingDeterminedEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	
	public ConsumeMasterEventRankingDeterminedEventHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.CONSUME_MASTER_EVENT_RANKING_DETERMINED_EVENT;
		}
	}
	
	/// <summary>
	/// Defers to the base class and adds no sub-code filter.
	/// </summary>
	public override int? SubCode {
		get {
			return base.SubCode;
		}
	}

	public override void OnHandleEvent (ExitGames.Client.Photon.EventData eventData) {
		UnityEngine.Debug.Log ("ConsumeMasterEventRankingDeterminedEvent::OnHandleEvent : " + eventData.Code );
		ClientCommon.ServerEventBody.SEBConsumeMasterEventRankingDeterminedEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBConsumeMasterEventRankingDeterminedEventBody> ((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);
		_controller.EventConsumeMasterEventRankingDetermined (body.ranking);
	}
}
