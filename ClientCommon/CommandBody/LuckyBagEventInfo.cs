/*
 * Empty command; the response describes one event with ids, buffDuration, an image file name, a
 * reward entry array, three DateTimeOffset bounds and two int arrays of received rewards, whose
 * lengths nothing in the type ties together.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class LuckyBagEventInfoCommandBody : Body
	{
	}

	public class LuckyBagEventInfoResponseBody : Body
	{
		public int buffDuration;
		public DateTimeOffset endTime;
		public int eventId;
		public string imageFileName;
		public int luckyBagItemId;
		public PDLuckyBagEventRewardEntry[] lukcyBagEventRewardEntries;
		public int[] receiveRewardCounts;
		public int[] receiveRewardEntries;
		public DateTimeOffset rewardEndTime;
		public DateTimeOffset startTime;
	}
}
