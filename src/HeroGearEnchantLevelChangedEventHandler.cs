/*
 * Relays a server event for a change in a hero's gear enchant level to the in-game controller. The
 * byte payload under event parameter 1 is deserialized and forwarded whole.
 */
using ExitGames.Client.Photon;

public class HeroGearEnchantLevelChangedEventHandler : PhotonEventHandler
{
	public HeroGearEnchantLevelChangedEventHandler(InGameController controller) : base(controller)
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
		// The as-cast gives null for any other listener type, so the event is then dropped.
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBHeroGearEnchantLevelChangedEventBody sEBHeroGearEnchantLevelChangedEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroGearEnchantLevelChangedEventBody>(array);
			inGameController.ReceiveHeroGearEnchantLevelChangedEvent(sEBHeroGearEnchantLevelChangedEventBody);
		}
	}
}
