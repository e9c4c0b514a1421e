/*
 * Handles a server event saying a drop object's life has ended. Only the object's id is taken from
 * the deserialized body and passed to the controller's item-removal method.
 */
using ExitGames.Client.Photon;

public class DropObjectLifeEndEventHandler : PhotonEventHandler
{
	public DropObjectLifeEndEventHandler(InGameController controller) : base(controller)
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
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBDropObjectLifeEndEventBody sEBDropObjectLifeEndEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBDropObjectLifeEndEventBody>(array);
			// Only the id is forwarded; any other fields in the body are not used here.
			inGameController.ReceiveItemRemoveEvent(sEBDropObjectLifeEndEventBody.id);
		}
	}
}
