/*
 * Forwards the cursed dock fail server event, once deserialized, to the CursedDockController it
 * was built with.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class CursedDockFailEventHandler : PhotonEventHandler
{
    public CursedDockFailEventHandler(CursedDockController controller) : base(controller)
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
		Debug.Log("SEBPartyDungeonFailEventBody");
		// With no CursedDockController behind the handler, the event is ignored.
		var controller = Controller as CursedDockController;
		if (controller != null)
		{
			var body = Body.DeserializeRaw<ServerEventBody.SEBCursedDockFailEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBodyData]);
			controller.ReceiveCursedDockFailEvent(body);
		}
	}
}
