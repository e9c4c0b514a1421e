/*
 * Reacts to being banished from a party dungeon by asking the controller to leave for a map chosen
 * from the event's continentId.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;
			
public class PartyDungeonMemberBanished : PhotonEventHandler
{
	private GameUIController _controller;
	
	public PartyDungeonMemberBanished(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	public override byte Code
	{
		get { return GameEvent.PartyDungeonMemberBanished; }
	}
	
	public override int? SubCode
	{
		get { return base.SubCode; }
	}
	
	public override void OnHandleEvent(EventData eventData)
	{
		Debug.Log("PartyDungeonMemberBanished::OnHandleEvent : " + eventData.Code);
		
		SEBPartyDungeonMemberBanishedEventBody body = Body.DeserializeRaw<SEBPartyDungeonMemberBanishedEventBody>((byte[]) eventData.Parameters[GameEventParameterKey.Body]);
		
		// Continent 0 selects "Town". Other ids are padded to at least two digits, so 3 gives
		// "Region_03" and 12 gives "Region_12".
		var targetMapId = body.continentId == 0 ? "Town" : "Region_" + body.continentId.ToString("0#");
		
		_controller.UpdatePartyDungeonLeave(targetMapId);
	}
}
