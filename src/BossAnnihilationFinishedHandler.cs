/*
 * Handles the server event for a finished boss annihilation. It logs the event code, deserializes
 * the body from event parameter 1, and passes it to the in-game controller.
 */
using ExitGames.Client.Photon;

public class BossAnnihilationFinishedHandler : PhotonEventHandler
{
	public BossAnnihilationFinishedHandler(InGameController controller) : base(controller)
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
		// The log runs before the listener check, so it is written even when the event is then
		// ignored.
		UnityEngine.Debug.Log("BossAnnihilationFinishedHandler :: " + eventData.Code);

		if (inGameController != null)
		{
			// Deserialization happens only once a controller exists to receive the result.
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBBossAnnihilationFinishedEventBody sEBBossAnnihilationFinishedEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBBossAnnihilationFinishedEventBody>(array);
			inGameController.ReceiveBossAnnihilationFinishedEvent(sEBBossAnnihilationFinishedEventBody);
		}
	}
}
