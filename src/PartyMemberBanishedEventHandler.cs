/*
 * Tells the controller that a party member was banished. The event's parameters are not read, so
 * EventPartyMemberBanished gets no details about who was removed.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon.ServerEventBody;

public class PartyMemberBanishedEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public PartyMemberBanishedEventHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return GameEvent.PartyMemberBanished; }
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
		Debug.Log("PartyMemberBanishedEventHandler::OnHandleEvent : " + eventData.Code);

		// Every event with this code reaches the controller, with no body or config check.
		_controller.EventPartyMemberBanished();
	}
}
