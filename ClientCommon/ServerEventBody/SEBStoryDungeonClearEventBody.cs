/*
 * Bundles a hero snapshot, the clear grade id, pick entries, play time, and exp and gold rewards.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBStoryDungeonClearEventBody : Body
	{
		public PDAccountHero accountHero;
		public int clearGradeId;
		public PDPickEntry[] pickEntries;
		public float playTime;
		public long rewardExp;
		public long rewardOwnGold;
	}
}
