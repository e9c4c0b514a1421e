/*
 * Bundles a hero snapshot, the date, pick entries, play time, and exp and gold rewards.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBFallenCityClearEventBody : Body
	{
		public PDAccountHero accountHero;
		public DateTime date;
		public PDPickEntry[] pickEntries;
		public float playTime;
		public long rewardExp;
		public long rewardOwnGold;
	}
}
