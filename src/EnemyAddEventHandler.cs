/*
 * Relays a server enemy-add event to the in-game controller by deserializing the byte payload
 * under event parameter 1 into its typed body.
 */
using ExitGames.Client.Photon;

public class EnemyAddEventHandler : PhotonEventHandler
{
	public EnemyAddEventHandler(InGameController controller) : base(controller)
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
		// The as-cast returns null for other listener types, so the event is then ignored.
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBEnemyAddEventBody sEBEnemyAddEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBEnemyAddEventBody>(array);
			inGameController.ReceiveEnemyAdd(sEBEnemyAddEventBody);
		}
	}
}
