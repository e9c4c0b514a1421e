/*
 * Forwards the cursed dock NPC move server event, once deserialized, to the CursedDockController
 * it was built with.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class CursedDockNpcMoveEventHandler : PhotonEventHandler
{
    public CursedDockNpcMoveEventHandler(CursedDockController controller) : base(controller)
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
		// A controller of any other type makes the cast null, and the move is ignored.
		var controller = Controller as CursedDockController;
		if (controller != null)
		{
			var body = Body.DeserializeRaw<ServerEventBody.SEBCursedDockNpcMoveEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBodyData]);
			controller.ReceiveCursedDockNpcMove(body);
		}
	}
}
