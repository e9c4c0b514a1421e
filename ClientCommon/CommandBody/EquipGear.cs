/*
 * Request names a gear Guid and a target gearSlotId; the reply lists placed inventory slots.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class EquipGearCommandBody : Body
	{
		public Guid accountHeroGearId;
		public int gearSlotId;
	}

	public class EquipGearResponseBody : Body
	{
		public int[] placedInventorySlots;
	}
}
