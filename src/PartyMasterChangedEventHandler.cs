/*
 * Forwards the server's event that the ordinary party's leader changed, passing the whole decoded
 * body to EventPartyMasterChanged.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class PartyMasterChangedEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public PartyMasterChangedEventHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return GameEvent.PartyMasterChanged; }
	}

	public override int? SubCode
	{
		get
		{
			return base.SubCode;
		}
	}

	public override void OnHandleEvent(EventData eventData)
	{
		Debug.Log("PartyMasterChangedEventHandler : " + eventData.Code);

		// Unlike the dungeon leader event, no scene check is made, and the body is passed whole
		// rather than just its masterId.
		SEBPartyMasterChangedEventBody body = Body.DeserializeRaw<SEBPartyMasterChangedEventBody>((byte[])eventData.Parameters[GameEventParameterKey.Body]);
		_controller.EventPartyMasterChanged(body);
	}
}
