/*
 * Boss annihilation clear body: rank, fame and gold rewards, one gear as PDAccountHeroGearEx, a
 * PDReward array and the changed slots.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBBossAnnihilationClearEventBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int rank;
		public int rewardFamePoint;
		public PDAccountHeroGearEx rewardGear;
		public int rewardOwnGold;
		public PDReward[] rewards;
	}
}
