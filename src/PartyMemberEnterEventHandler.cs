/*
 * Passes the server's event that a member joined the party to EventPartyMemberEnter, with the body
 * parameter decoded into SEBPartyMemberEnterEventBody.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class PartyMemberEnterEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public PartyMemberEnterEventHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return GameEvent.PartyMemberEnter; }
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
		Debug.Log("SEBPartyMemberEnterEventBody::OnHandleEvent : " + eventData.Code);

		// The body parameter is cast to byte[] without a presence check, so the event is expected
		// to carry it.
		SEBPartyMemberEnterEventBody body = Body.DeserializeRaw<SEBPartyMemberEnterEventBody>((byte[])eventData.Parameters[GameEventParameterKey.Body]);
		_controller.EventPartyMemberEnter(body);
	}
}
