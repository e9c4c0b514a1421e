/*
 * Request names a gear Guid and ownFirstUse; the reply returns attrEnchantLevel, changed slots,
 * gearOwned, gold and ownGold.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GearAttributeEnchantCommandBody : Body
	{
		public Guid accountHeroGearId;
		public bool ownFirstUse;
	}

	public class GearAttributeEnchantResponseBody : Body
	{
		public int attrEnchantLevel;
		public PDInventorySlot[] changedInventorySlots;
		public bool gearOwned;
		public long gold;
		public long ownGold;
	}
}
