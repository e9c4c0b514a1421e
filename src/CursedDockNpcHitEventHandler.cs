/*
 * Forwards the cursed dock NPC hit server event, once deserialized, to the controller's NPC damage
 * handler.
 */
using ClientCommon;
using ExitGames.Client.Photon;

public class CursedDockNpcHitEventHandler : PhotonEventHandler
{
    public CursedDockNpcHitEventHandler(CursedDockController controller) : base(controller)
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
        // The body is only deserialized once a CursedDockController is present; otherwise the
        // event is dropped.
        var controller = Controller as CursedDockController;
        if (controller != null)
        {
            var body = Body.DeserializeRaw<ServerEventBody.SEBCursedDockNpcHitEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBodyData]);
            controller.ReceiveNpcDamageEvent(body);
        }
    }
}
