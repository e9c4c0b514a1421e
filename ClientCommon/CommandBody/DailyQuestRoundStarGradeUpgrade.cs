/*
 * Command identifies a round by DateTime and round number; the response returns a long ownGold.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class DailyQuestRoundStarGradeUpgradeCommandBody : Body
	{
		public DateTime date;
		public int roundNo;
	}

	public class DailyQuestRoundStarGradeUpgradeResponseBody : Body
	{
		public long ownGold;
	}
}
