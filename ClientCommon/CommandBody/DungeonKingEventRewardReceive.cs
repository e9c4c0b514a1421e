/*
 * Request sends an entryId; the reply returns one changed inventory slot, not an array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class DungeonKingEventRewardReceiveCommandBody : Body
	{
		public int entryId;
	}

	public class DungeonKingEventRewardReceiveResponseBody : Body
	{
		public PDInventorySlot changedInventorySlot;
	}
}
