/*
 * Handles a hero leaving the interest area. The body under event parameter 1 is deserialized, and
 * only the hero id is passed to the controller's exit-user method.
 */
using ExitGames.Client.Photon;

public class HeroInterestAreaExitEventHandler : PhotonEventHandler
{
	public HeroInterestAreaExitEventHandler(InGameController controller) : base(controller)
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
			ClientCommon.ServerEventBody.SEBHeroInterestAreaExitEventBody sEBHeroInterestAreaExitEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroInterestAreaExitEventBody>(array);
			// This is the same call the hero-exit handler makes outside party dungeons, with no
			// location check here.
			inGameController.ReceiveExitUser(sEBHeroInterestAreaExitEventBody.accountHeroId);
		}
	}
}
