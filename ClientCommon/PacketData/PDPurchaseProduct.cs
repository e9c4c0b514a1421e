/*
 * A purchasable product: in-app ID, names, dia granted, discount, tag, sort order, and a DateTime
 * window from startTime to endTime with eventLimitCount.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDPurchaseProduct
	{
		public int addOwnDia;
		public int addUnOwnDia;
		public int discountRate;
		public DateTime endTime;
		public int eventLimitCount;
		public string imgFileName;
		public string inAppProductId;
		public string name;
		public string nameKey;
		public int productId;
		public int sortNo;
		public DateTime startTime;
		public int tagType;
		public int type;
	}
}
