/*
 * Request gives a rewardNo; the reply returns changed slots with totalMagicPowder and
 * totalOwnGold.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class HeroLevelGetRewardCommandBody : Body
	{
		public int rewardNo;
	}

	public class HeroLevelGetRewardResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public long totalMagicPowder;
		public long totalOwnGold;
	}
}
