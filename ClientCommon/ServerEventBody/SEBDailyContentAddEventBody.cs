/*
 * Bundles a daily quest, a suppression quest and a date into one payload.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBDailyContentAddEventBody : Body
	{
		public PDAccountHeroDailyQuest dailyQuest;
		public DateTime date;
		public PDAccountHeroSuppressionQuest suppressionQuest;
	}
}
