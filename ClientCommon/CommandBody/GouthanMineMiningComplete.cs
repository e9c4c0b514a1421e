/*
 * Request names a long mineralInstanceId, the field GouthanMineMiningStart also sends; the reply
 * returns mined amounts, date, hp, exp, level and stats.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class GouthanMineMiningCompleteCommandBody : Body
	{
		public long mineralInstanceId;
	}

	public class GouthanMineMiningCompleteResponseBody : Body
	{
		public DateTime date;
		public long exp;
		public int hp;
		public int level;
		public long minedExp;
		public long minedMagicPowder;
		public int minedOwnDia;
		public long minedOwnGold;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
	}
}
