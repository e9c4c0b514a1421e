/*
 * Empty command; the response reports ownGold and starEssense as longs plus the inventory slots
 * that changed.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AbyssTowerSweepCommandBody : Body
	{
	}

	public class AbyssTowerSweepResponseBody : Body
	{
		public long ownGold;
		public long starEssense;
		public PDInventorySlot[] changedInventorySlots;
	}
}
