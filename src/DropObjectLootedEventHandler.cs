/*
 * Relays a server drop-object-looted event to the in-game controller by deserializing the byte
 * payload under event parameter 1 into its typed body.
 */
using ExitGames.Client.Photon;

public class DropObjectLootedEventHandler : PhotonEventHandler
{
	public DropObjectLootedEventHandler(InGameController controller) : base(controller)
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
		// For a listener that is not an InGameController the as-cast gives null, and nothing
		// happens.
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBDropObjectLootedEventBody sEBDropObjectLootedEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBDropObjectLootedEventBody>(array);
			inGameController.ReceiveDropObjectLootedEvent(sEBDropObjectLootedEventBody);
		}
	}
}
