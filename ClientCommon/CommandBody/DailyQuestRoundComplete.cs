/*
 * Command identifies a round by DateTime and round number; the response returns the next round,
 * the changed slots and the updated hero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class DailyQuestRoundCompleteCommandBody : Body
	{
		public DateTime date;
		public int roundNo;
	}

	public class DailyQuestRoundCompleteResponseBody : Body
	{
		public PDDailyQuestRound nextRound;
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHero accountHero;
	}
}
