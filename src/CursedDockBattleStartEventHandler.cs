/*
 * Receives the cursed dock battle-start server event, deserializes its body and passes it to the
 * CursedDockController the handler was built with.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class CursedDockBattleStartEventHandler : PhotonEventHandler
{
    public CursedDockBattleStartEventHandler(CursedDockController controller) : base(controller)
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
        // If the stored controller is not a CursedDockController, the `as` cast gives null and the
        // event is ignored.
        var controller = Controller as CursedDockController;
        if (controller != null)
        {
            var body = Body.DeserializeRaw<ServerEventBody.SEBCursedDockBattleStartEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBodyData]);
            controller.ReceiveCursedDockBattleStart(body);
        }
    }
}
