/*
 * Command sends the Guid logId; the response returns dia balances, purchase flags, vipLevel, three
 * float remaining times and four optional day30 date bounds.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class PurchaseProductCompleteCommandBody : Body
	{
		public Guid logId;
	}

	public class PurchaseProductCompleteResponseBody : Body
	{
		/// <summary>
		/// These four DateTime? fields default to null, so reading Value without checking HasValue
		/// can throw.
		/// </summary>
		public DateTime? day30DiaEndDate;
		public DateTime? day30DiaStartDate;
		public DateTime? day30EndDate;
		public DateTime? day30StartDate;
		public int dia;
		public bool firstChargeEventAccomplished;
		public bool isFirstPurchase;
		public float levelUpPackage2RemainingTime;
		public float levelUpPackage3RemainingTime;
		public float levelUpPackageRemainingTime;
		public int ownDia;
		public DateTime purchaseTime;
		public int totalPurchasedDia;
		public int vipLevel;
	}
}
