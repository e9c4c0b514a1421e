/*
 * Ankou tomb clear body: the hero's PDAccountHero, changed slots, point, a random reward item and
 * its count, and long exp and gold rewards.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBAnkouTombClearEventBody : Body
	{
		public PDAccountHero accountHero;
		public PDInventorySlot[] changedInventorySlots;
		public int point;
		public int randomRewardItemCount;
		public int randomRewardItemId;
		public long rewardExp;
		public long rewardOwnGold;
	}
}
