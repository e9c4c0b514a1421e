/*
 * Relays a server experience-acquisition event to the in-game controller. The byte payload under
 * event parameter 1 is deserialized and passed to its player-exp method.
 */
using ExitGames.Client.Photon;

public class ExpAcquisitionEventHandler : PhotonEventHandler
{
	public ExpAcquisitionEventHandler(InGameController controller) : base(controller)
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
		// The as-cast yields null for any other listener type, in which case the event is dropped.
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBExpAcquisitionEventBody sEBExpAcquisitionEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBExpAcquisitionEventBody>(array);
			inGameController.ReceivePlayerExpAcquisitionEvent(sEBExpAcquisitionEventBody);
		}
	}
}
