/*
 * Reports a changed inventory slot, a gear record, and the gold and ownGold amounts.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBDropObjectAcquiredEventBody : Body
	{
		public PDInventorySlot changedInventorySlot;
		public PDAccountHeroGearEx gear;
		public long gold;
		public long ownGold;
	}
}
