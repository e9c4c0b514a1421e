/*
 * Delivers the server's event that an invitation was rejected to the controller, but only while
 * the game config says the party invitation popup is displayed.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class PartyInvitationRejectEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public PartyInvitationRejectEventHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return GameEvent.PartyInvitationReject; }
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
		Debug.Log("PartyInvitationRejectEventHandler::OnHandleEvent : " + eventData.Code);

		SEBPartyInvitationRejectEventBody partyInvitationRejectBody = Body.DeserializeRaw<SEBPartyInvitationRejectEventBody>(
			(byte[])eventData.Parameters[GameEventParameterKey.Body]);

		// The body is already decoded at this point. When the flag is false the event is discarded
		// and the controller never sees it.
		if (Config.instance.GameConfig.PartyInvitationPopupDisplayed == false)
		{
			return;
		}

		_controller.PartyInvitationRejectEvent(partyInvitationRejectBody);
	}
}
