/*
 * A pick warehouse slot with the cm_ fields and the gear Guid eq_accountHeroGearId.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDPickWarehouseSlot
	{
		public int cm_count;
		public int cm_itemId;
		public bool cm_owned;
		public int pickWarehouseItemType;
		public int slotNo;
		public Guid eq_accountHeroGearId;
	}
}
