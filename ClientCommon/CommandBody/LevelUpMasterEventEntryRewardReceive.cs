/*
 * Command names one entryId; the response returns changedInventorySlots as a PDInventorySlot
 * array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class LevelUpMasterEventEntryRewardReceiveCommandBody : Body
	{
		public int entryId;
	}

	public class LevelUpMasterEventEntryRewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
	}
}
