/*
 * Applies the server's event that a party dungeon member's ready flag changed. Only the member id
 * and the ready value from the decoded body are passed to the controller.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;
			
public class PartyDungeonMemberReadyChanged : PhotonEventHandler
{
	private GameUIController _controller;
	
	public PartyDungeonMemberReadyChanged(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	public override byte Code
	{
		get { return GameEvent.PartyDungeonMemberReadyChanged; }
	}
	
	public override int? SubCode
	{
		get { return base.SubCode; }
	}
	
	public override void OnHandleEvent(EventData eventData)
	{
		Debug.Log("PartyDungeonMemberReadyChanged::OnHandleEvent : " + eventData.Code);
		
		SEBPartyDungeonMemberReadyChangedEventBody body = Body.DeserializeRaw<SEBPartyDungeonMemberReadyChangedEventBody>((byte[]) eventData.Parameters[GameEventParameterKey.Body]);
		// Only memberId and ready reach the controller; the body object itself is not passed on.
		_controller.EventPartyDungeonMemberReadyChanged(body.memberId, body.ready);
	}
}
