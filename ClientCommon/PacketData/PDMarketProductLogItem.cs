/*
 * A market history entry; like PDMarketProductItem but with logType, productType, name and a
 * string regTime, and without status, type, unitPrice or equipRequirementIgnored.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDMarketProductLogItem
	{
		public bool blessed;
		public int cm_Count;
		public int cm_ItemId;
		public int eq_GearEnchantLevel;
		public int eq_GearGrade;
		public int eq_GearId;
		public bool identified;
		public int logType;
		public string name;
		public int paymentMoneyType;
		public int petGrade;
		public int petId;
		public int petLevel;
		public long price;
		public Guid productId;
		public int productType;
		public string regTime;
		public long unOwnGold;
	}
}
