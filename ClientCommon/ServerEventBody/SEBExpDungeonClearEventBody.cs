/*
 * Bundles a hero snapshot, the clear grade id, pick entries, play time and the exp reward.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBExpDungeonClearEventBody : Body
	{
		public PDAccountHero accountHero;
		public int clearGradeId;
		public PDPickEntry[] pickEntries;
		public float playTime;
		public long rewardExp;
	}
}
