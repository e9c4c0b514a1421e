/*
 * Handles the server event for a hero entering the cursed dock by passing the entering account
 * hero to the CursedDockController.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class EnterCursedDockEventHandler : PhotonEventHandler
{
    public EnterCursedDockEventHandler(CursedDockController controller) : base(controller)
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
		Debug.Log("EnterDungeonEventHandler :: " + eventData.Code);
		var controller = Controller as CursedDockController;
		if (controller != null)
		{
			var body = Body.DeserializeRaw<ServerEventBody.SEBHeroEnterEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBodyData]);
			// Only the hero data from the event body reaches the controller. Any other fields are
			// not read.
			controller.ReceiveEnterUser(body.accountHero);
		}
	}
}
