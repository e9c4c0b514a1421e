/*
 * Relays a server drop-object-acquired event to the in-game controller. The byte payload under
 * event parameter 1 is deserialized into its typed body and forwarded as is.
 */
using ExitGames.Client.Photon;

public class DropObjectAcquiredEventHandler : PhotonEventHandler
{
	public DropObjectAcquiredEventHandler(InGameController controller) : base(controller)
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
		// The as-cast gives null for other listener types, so such events are dropped quietly.
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBDropObjectAcquiredEventBody sEBDropObjectAcquiredEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBDropObjectAcquiredEventBody>(array);
			inGameController.ReceiveDropObjectAcquiredEvent(sEBDropObjectAcquiredEventBody);
		}
	}
}
