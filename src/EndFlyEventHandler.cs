/*
 * Relays a server end-of-flight event to the in-game controller. The byte payload under event
 * parameter 1 is deserialized and forwarded whole.
 */
using ExitGames.Client.Photon;

public class EndFlyEventHandler : PhotonEventHandler
{
	public EndFlyEventHandler(InGameController controller) : base(controller)
	{
	}

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public override int? SubCode
	{
		get
		{
			return base.SubCode;
		}
	}

	public override void OnHandleEvent(EventData eventData)
	{
		InGameController inGameController = base.Listener as InGameController;
		// A null result from the as-cast means the listener is some other type, and the event is
		// skipped.
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBEndFlyEventBody sEBEndFlyEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBEndFlyEventBody>(array);
			inGameController.ReceiveEndFlyEvent(sEBEndFlyEventBody);
		}
	}
}
