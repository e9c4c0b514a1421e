/*
 * Empty command; the response returns a DateTime and one PDDailyExchangeProductBuyCount entry per
 * product in an array.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class DailyExchangeProductBuyCountListCommandBody : Body
	{
	}

	public class DailyExchangeProductBuyCountListResponseBody : Body
	{
		public DateTime date;
		public PDDailyExchangeProductBuyCount[] dailyExchangeProductBuyCounts;
	}
}
