/*
 * Request names a gear Guid, a runeId and ownFirstUse; the reply returns changed slots, gearOwned,
 * gold, ownGold and a float value.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GearRuneEnchantCommandBody : Body
	{
		public Guid accountHeroGearId;
		public bool ownFirstUse;
		public int runeId;
	}

	public class GearRuneEnchantResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public bool gearOwned;
		public long gold;
		public long ownGold;
		public float value;
	}
}
