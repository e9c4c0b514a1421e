/*
 * Handles a server hero level-change event. The body under event parameter 1 is deserialized and
 * unpacked into loose arguments for the controller.
 */
using ExitGames.Client.Photon;

public class HeroLevelChangeEventHandler : PhotonEventHandler
{
	public HeroLevelChangeEventHandler(InGameController controller) : base(controller)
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
		// The as-cast yields null for any other listener type, and the event is then ignored.
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBHeroLevelChangeEventBody sEBHeroLevelChangeEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroLevelChangeEventBody>(array);
			// The controller receives three values in this order: hero id, new level and max HP.
			inGameController.ReceiveHeroLevelChange(sEBHeroLevelChangeEventBody.accountHeroId, sEBHeroLevelChangeEventBody.level, sEBHeroLevelChangeEventBody.maxHP);
		}
	}
}
