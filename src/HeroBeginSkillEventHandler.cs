/*
 * Handles a server event for a hero starting a skill. The body under event parameter 1 is
 * deserialized as a begin-cast body and passed to the controller's begin-cast method.
 */
using ExitGames.Client.Photon;

public class HeroBeginSkillEventHandler : PhotonEventHandler
{
	public HeroBeginSkillEventHandler(InGameController controller) : base(controller)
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
		// If the listener is not an InGameController, the as-cast yields null and nothing is
		// forwarded.
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBHeroBeginCastEventBody sEBHeroBeginCastEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroBeginCastEventBody>(array);
			inGameController.ReceiveHeroBeginCastEvent(sEBHeroBeginCastEventBody);
		}
	}
}
