/*
 * Handles the cursed dock play-start event by starting the dungeon in the game UI and then
 * notifying the controller that play has begun.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class CursedDockPlayStartEventHandler : PhotonEventHandler
{
    public CursedDockPlayStartEventHandler(CursedDockController controller) : base(controller)
	{
	}

	public override byte Code {
		get {
			return (byte) ClientEvent.CLIENT_EVENT_SERVER_EVENT;
		}
	}

	public override int? SubCode {
		get {
			return base.SubCode;
		}
	}

	public override void OnHandleEvent (EventData eventData)
	{
		Debug.Log("CursedDockPlayStartEventHandler");
		var controller = Controller as CursedDockController;
		if (controller != null)
		{
			if (eventData.Parameters[(byte)ParameterCode.EventBodyData] != null)
			{
				var body = Body.DeserializeRaw<ServerEventBody.SEBCursedDockPlayStartEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBodyData]);
			}
			((InGame)controller.ControlledView).gameUI.DungeonStart();
			controller.ReceiveCursedDockPlayStartEvent();
		}
	}
}
