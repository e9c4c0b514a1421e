/*
 * Bundles a hero snapshot, changed slots, the clear grade, a mailSended flag, pick entries, play
 * time, exp and gold rewards, and a rune piece item reward.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBSkyDungeonClearEventBody : Body
	{
		public PDAccountHero accountHero;
		public PDInventorySlot[] changedInventorySlots;
		public int clearGrade;
		public bool mailSended;
		public PDPickEntry[] pickEntries;
		public float playTime;
		public long rewardExp;
		public long rewardOwnGold;
		public PDItemReward rewardRunePiece;
	}
}
