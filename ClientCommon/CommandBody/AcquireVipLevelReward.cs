/*
 * Command sends a VIP level; the response reports starEssence and magicPowder as longs and returns
 * changed items in two arrays, ordinary inventory slots and PDAccountHeroPetEx pet entries.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AcquireVipLevelRewardCommandBody : Body
	{
		public int vipLevel;
	}

	public class AcquireVipLevelRewardResponseBody : Body
	{
		public long starEssence;
		public long magicPowder;
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHeroPetEx[] changedPetInventorySlots;
	}
}
