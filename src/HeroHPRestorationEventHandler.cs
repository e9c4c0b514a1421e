/*
 * Handles a server hero HP restoration event. The body under event parameter 1 is deserialized and
 * passed to the controller's general HP-changed method.
 */
using ExitGames.Client.Photon;

public class HeroHPRestorationEventHandler : PhotonEventHandler
{
	public HeroHPRestorationEventHandler(InGameController controller) : base(controller)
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
			ClientCommon.ServerEventBody.SEBHeroHPRestorationEventBody sEBHeroHPRestorationEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroHPRestorationEventBody>(array);
			// The restoration body goes to the HP-changed entry point, not to a
			// restoration-specific one.
			inGameController.ReceiveHeroHPChangedEvent(sEBHeroHPRestorationEventBody);
		}
	}
}
