/*
 * A market search result: Count and ItemId, gear and pet fields with their battle power, Guid
 * productId, and long price and unitPrice.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDSearchMarketProductItem
	{
		public long Count;
		public int ItemId;
		public int battlePower;
		public bool blessed;
		public int enchantLevel;
		public bool equipRequirementIgnored;
		public int gearId;
		public int grade;
		public bool identified;
		public int paymentMoneyType;
		public int petBattlePower;
		public int petGrade;
		public int petId;
		public int petLevel;
		public long price;
		public Guid productId;
		public int type;
		public long unOwnGold;
		public long unitPrice;
	}
}
