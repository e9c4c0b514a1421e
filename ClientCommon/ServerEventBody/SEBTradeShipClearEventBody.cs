/*
 * Reports trade ship clear results: a hero snapshot, changed slots, point, destroyer and random
 * reward items with counts, and exp and gold rewards.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBTradeShipClearEventBody : Body
	{
		/// <summary>
		/// Compile-time constant, read through the class without an instance, as with the other
		/// trade ship bodies' consecutive values.
		/// </summary>
		public const short eventSubCode = 220;

		public PDAccountHero accountHero;
		public PDInventorySlot[] changedInventorySlots;
		public int destroyerRewardItemCount;
		public int destroyerRewardItemId;
		public int point;
		public int randomRewardItemCount;
		public int randomRewardItemId;
		public long rewardExp;
		public long rewardOwnGold;
	}
}
