/*
 * Passes the server's event that a member left the party to EventPartyMemberExit, decoding the
 * body parameter into SEBPartyMemberExitEventBody first.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class PartyMemberExitEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public PartyMemberExitEventHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return GameEvent.PartyMemberExit; }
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
		Debug.Log("SEBPartyMemberExitEventBody::OnHandleEvent : " + eventData.Code);

		// Decoding runs on each event with no controller null check, unlike the dungeon
		// advertisement event handler.
		SEBPartyMemberExitEventBody body = Body.DeserializeRaw<SEBPartyMemberExitEventBody>((byte[])eventData.Parameters[GameEventParameterKey.Body]);
		_controller.EventPartyMemberExit(body);
	}
}
