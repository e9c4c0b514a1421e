/*
 * Handles the server event for a hero leaving the cursed dock by passing the leaving hero's id to
 * the CursedDockController.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class ExitCursedDockEventHandler : PhotonEventHandler
{
    public ExitCursedDockEventHandler(CursedDockController controller) : base(controller)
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
			var body = Body.DeserializeRaw<ServerEventBody.SEBHeroExitEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBodyData]);
			// The controller receives only the account hero id, not the full hero data.
			controller.ReceiveExitUser(body.accountHeroId);
		}
	}
}
