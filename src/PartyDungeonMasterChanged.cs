/*
 * Routes the server's notice that the party dungeon leader changed. The new masterId goes either
 * to the CursedDock scene's controller or to the game UI controller.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;
			
public class PartyDungeonMasterChanged : PhotonEventHandler
{
	private GameUIController _controller;
	
	public PartyDungeonMasterChanged(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	public override byte Code
	{
		get { return GameEvent.PartyDungeonMasterChanged; }
	}
	
	public override int? SubCode
	{
		get { return base.SubCode; }
	}
	
	public override void OnHandleEvent(EventData eventData)
	{
		Debug.Log("PartyDungeonMasterChanged : " + eventData.Code);
		
		SEBPartyDungeonMasterChangedEventBody body = Body.DeserializeRaw<SEBPartyDungeonMasterChangedEventBody>((byte[]) eventData.Parameters[GameEventParameterKey.Body]);
		// The CursedDockController instance is checked first, so the location lookup runs only
		// while that controller exists. Both conditions must hold; otherwise the UI controller
		// gets the id.
		if (CursedDockController.Inst != null && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.CursedDock)
		{
			CursedDockController.Inst.ChangeMasterId(body.masterId);
		}
		else
		{
			_controller.EventPartyDungeonMasterChanged(body.masterId);
		}
	}
}
