/*
 * Command sends an int entry id; the response returns a DateTime and the changed inventory slots.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class DailyChargeRewardReceiveCommandBody : Body
	{
		public int entryId;
	}

	public class DailyChargeRewardReceiveResponseBody : Body
	{
		public DateTime date;
		public PDInventorySlot[] changedInventorySlots;
	}
}
