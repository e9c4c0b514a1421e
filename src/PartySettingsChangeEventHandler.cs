/*
 * Passes the server's party settings change event, decoded from its body parameter, to
 * EventPartySettingsChange on the controller.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class PartySettingsChangeEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public PartySettingsChangeEventHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return GameEvent.PartiSettingsChange; }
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
		Debug.Log("AchieveAccomplishedEventHandler::OnHandleEvent : " + eventData.Code);

		// No config or scene check is made, so every event with this code is decoded and
		// forwarded.
		SEBPartySettingsChangeEventBody body = Body.DeserializeRaw<SEBPartySettingsChangeEventBody>((byte[])eventData.Parameters[GameEventParameterKey.Body]);
		_controller.EventPartySettingsChange(body);
	}
}
