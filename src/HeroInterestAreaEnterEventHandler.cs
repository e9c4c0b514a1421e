/*
 * Handles a hero entering the interest area. The body under event parameter 1 is deserialized, and
 * only its hero data is passed to the controller's enter-user method.
 */
using ExitGames.Client.Photon;

public class HeroInterestAreaEnterEventHandler : PhotonEventHandler
{
	public HeroInterestAreaEnterEventHandler(InGameController controller) : base(controller)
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
			ClientCommon.ServerEventBody.SEBHeroInterestAreaEnterEventBody sEBHeroInterestAreaEnterEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroInterestAreaEnterEventBody>(array);
			// This is the same call the hero-enter handler makes outside party dungeons, but here
			// no location check applies.
			inGameController.ReceiveEnterUser(sEBHeroInterestAreaEnterEventBody.accountHero);
		}
	}
}
