/*
 * Command sends an ownFirstUse flag; the response returns changed slots with gold and ownGold as
 * longs.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CreateShiningOrichalcumCommandBody : Body
	{
		public bool ownFirstUse;
	}

	public class CreateShiningOrichalcumResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public long gold;
		public long ownGold;
	}
}
