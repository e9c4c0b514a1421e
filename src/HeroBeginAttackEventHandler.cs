/*
 * Handles a server event for a hero starting an attack. The body under event parameter 1 is
 * deserialized and unpacked into loose arguments for the controller.
 */
using ExitGames.Client.Photon;

public class HeroBeginAttackEventHandler : PhotonEventHandler
{
	public HeroBeginAttackEventHandler(InGameController controller) : base(controller)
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
			ClientCommon.ServerEventBody.SEBHeroBeginAttackEventBody sEBHeroBeginAttackEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroBeginAttackEventBody>(array);
			// The controller receives the hero id, the attack motion number and the Y rotation, in
			// that order, not the whole body.
			inGameController.ReceiveHeroBeginAttackEvent(sEBHeroBeginAttackEventBody.accountHeroId, sEBHeroBeginAttackEventBody.attackMotionNo, sEBHeroBeginAttackEventBody.rotationY);
		}
	}
}
