/*
 * One inventory slot holding both the cm_ fields and the gear Guid eq_accountHeroGearId.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDInventorySlot
	{
		public int cm_count;
		public int cm_itemId;
		public bool cm_owned;
		public Guid eq_accountHeroGearId;
		public int inventoryItemType;
		public int slotNo;
	}
}
