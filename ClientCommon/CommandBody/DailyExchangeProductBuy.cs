/*
 * Command sends an int product id; the response returns the updated hero, a dia balance and a
 * DateTime.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class DailyExchangeProductBuyCommandBody : Body
	{
		public int productId;
	}

	public class DailyExchangeProductBuyResponseBody : Body
	{
		public PDAccountHero accountHero;
		public int dia;
		public DateTime date;
	}
}
