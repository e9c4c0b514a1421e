/*
 * Request identifies a gear by Guid, with an assistant item and two flags; the reply reports
 * changed slots, the new enchant level, gearOwned, gold figures and success.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class EnchantGearCommandBody : Body
	{
		public Guid accountHeroGearId;
		public int assistantItemId;
		public bool isProtection;
		public bool ownFirstUse;
	}

	public class EnchantGearResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int gearEnchantLevel;
		public bool gearOwned;
		public long gold;
		public long ownGold;
		public bool success;
	}
}
