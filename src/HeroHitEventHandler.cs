/*
 * Relays a server hero-hit event to the in-game controller by deserializing the byte payload under
 * event parameter 1 into its typed body.
 */
using ExitGames.Client.Photon;

public class HeroHitEventHandler : PhotonEventHandler
{
	public HeroHitEventHandler(InGameController controller) : base(controller)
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
		// A listener of another type makes the as-cast return null, and the event is skipped.
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBHeroHitEventBody sEBHeroHitEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroHitEventBody>(array);
			inGameController.ReceiveHeroHitEvent(sEBHeroHitEventBody);
		}
	}
}
