/*
 * Command identifies a round by DateTime and round number; the response adds a dia balance to the
 * next round, changed slots and updated hero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class DailyQuestRoundPayCompleteCommandBody : Body
	{
		public DateTime date;
		public int roundNo;
	}

	public class DailyQuestRoundPayCompleteResponseBody : Body
	{
		public int dia;
		public PDDailyQuestRound nextRound;
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHero accountHero;
	}
}
