/*
 * One lucky bag reward: item and count, bags required, exchangeable count and sort order.
 */
namespace ClientCommon.PacketData
{
	public class PDLuckyBagEventRewardEntry
	{
		public int entryId;
		public int exchangeableCount;
		public int itemCount;
		public int itemId;
		public int requiredLuckyBagCount;
		public int sortNo;
		public int type;
	}
}
