/*
 * Receives the server-pushed event that fixes the charge master event ranking. The data parameter
 * is deserialized as the matching event body, whatever eventData.Code holds. Only its ranking
 * field is forwarded to GameUIController.EventChargeMasterEventRankingDetermined.
 */
using ClientCommon;
using LitJson;

public class ChargeMasterEventRankingDeterminedEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	
	public ChargeMasterEventRankingDeterminedEventHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.CHARGE_MASTER_EVENT_RANKING_DETERMINED_EVENT;
		}
	}
	
	/// <summary>
	/// Returns the base value unchanged and adds no sub-code filter.
	/// </summary>
	public override int? SubCode {
		get {
			return base.SubCode;
		}
	}

	public override void OnHandleEvent (ExitGames.Client.Photon.EventData eventData) {
		UnityEngine.Debug.Log ("ChargeMasterEventRankingDeterminedEvent::OnHandleEvent : " + eventData.Code );
		ClientCommon.ServerEventBody.SEBChargeMasterEventRankingDeterminedEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBChargeMasterEventRankingDeterminedEventBody> ((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);
		_controller.EventChargeMasterEventRankingDetermined (body.ranking);
	}
}
