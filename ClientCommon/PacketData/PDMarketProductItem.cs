/*
 * One market listing: Guid productId, price and unitPrice as long, payment type, status, and item,
 * gear or pet details in the cm_, eq_ and pet fields.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDMarketProductItem
	{
		public bool blessed;
		public int cm_Count;
		public int cm_ItemId;
		public int eq_GearEnchantLevel;
		public int eq_GearGrade;
		public int eq_GearId;
		public bool equipRequirementIgnored;
		public bool identified;
		public int paymentMoneyType;
		public int petGrade;
		public int petId;
		public int petLevel;
		public long price;
		public Guid productId;
		public int status;
		public int type;
		public long unOwnGold;
		public long unitPrice;
	}
}
