/*
 * Passes the server's party invitation event, decoded from its body parameter, to EventPartyInvite
 * on the controller.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class PartyInviteEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public PartyInviteEventHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return GameEvent.PartyInvite; }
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
		Debug.Log("PartyInviteEventHandler::OnHandleEvent : " + eventData.Code);

		// Unlike the rejection event, no config flag is checked, so every invitation event reaches
		// the controller.
		SEBPartyInviteEventBody partyInviteBody = Body.DeserializeRaw<SEBPartyInviteEventBody>((byte[])eventData.Parameters[GameEventParameterKey.Body]);
		_controller.EventPartyInvite(partyInviteBody);
	}
}
