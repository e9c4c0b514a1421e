/*
 * Command sends a DateTime; the response returns a dia balance, the changed slots and the updated
 * hero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class DailyQuestTotalCompleteCommandBody : Body
	{
		public DateTime date;
	}

	public class DailyQuestTotalCompleteResponseBody : Body
	{
		public int dia;
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHero accountHero;
	}
}
