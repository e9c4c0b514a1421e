/*
 * Handles a server gear-equip event. The generic equip-gear body under event parameter 1 is
 * deserialized and unpacked into separate arguments for the controller.
 */
using ExitGames.Client.Photon;

public class EquipRegionGearEventHandler : PhotonEventHandler
{
	public EquipRegionGearEventHandler(InGameController controller) : base(controller)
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
			ClientCommon.ServerEventBody.SEBEquipGearEventBody sEBEquipGearEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBEquipGearEventBody>(array);
			// The controller receives five loose values, not the body: hero id, slot, gear id,
			// enchant level and move speed, in that order.
			inGameController.ReceiveEquipGearEvent(sEBEquipGearEventBody.accountHeroId, sEBEquipGearEventBody.gearSlotId, sEBEquipGearEventBody.gearId, sEBEquipGearEventBody.enchantLevel, sEBEquipGearEventBody.moveSpeed);
		}
	}
}
