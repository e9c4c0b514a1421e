/*
 * Relays a server fame-acquisition event to the in-game controller by deserializing the byte
 * payload under event parameter 1 into its typed body.
 */
using ExitGames.Client.Photon;

public class FameAcquisitionEventHandler : PhotonEventHandler
{
	public FameAcquisitionEventHandler(InGameController controller) : base(controller)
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
		// If the listener is not an InGameController the as-cast gives null, and the payload is
		// never read.
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBFameAcquisitionEventBody sEBFameAcquisitionEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBFameAcquisitionEventBody>(array);
			inGameController.ReceiveFameAcquisition(sEBFameAcquisitionEventBody);
		}
	}
}
