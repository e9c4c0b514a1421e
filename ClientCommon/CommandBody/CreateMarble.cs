/*
 * Command sends an ownFirstUse flag; the response returns changed slots, gold, ownGold and a
 * success flag.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CreateMarbleCommandBody : Body
	{
		public bool ownFirstUse;
	}

	public class CreateMarbleResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public long gold;
		public long ownGold;
		public bool success;
	}
}
