/*
 * Clear result for the cursed dock: a hero snapshot, the clear grade id, the date, pick entries,
 * play time, and exp and gold rewards.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBCursedDockClearEventBody : Body
	{
		public PDAccountHero accountHero;
		public int clearGradeId;
		public DateTime date;
		public PDPickEntry[] pickEntries;
		public float playTime;
		public long rewardExp;
		public long rewardOwnGold;
	}
}
