/*
 * Deserializes the byte payload under event parameter 1 as a looted-drop body, but only when the
 * listener is an InGameController.
 */
using ExitGames.Client.Photon;

public class DropObjectAcquisitionEventHandler : PhotonEventHandler
{
	public DropObjectAcquisitionEventHandler(InGameController controller) : base(null)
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
		// The as-cast yields null for any other listener type, and in that case the payload is
		// left unread.
		InGameController inGameController = base.Listener as InGameController;
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBDropObjectLootedEventBody sEBDropObjectLootedEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBDropObjectLootedEventBody>(array);
		}
	}
}
