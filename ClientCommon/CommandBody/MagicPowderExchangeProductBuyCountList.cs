/*
 * Empty command; the response returns a DateTime date and a PDMagicPowderExchangeProductBuyCount
 * array.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class MagicPowderExchangeProductBuyCountListCommandBody : Body
	{
	}

	public class MagicPowderExchangeProductBuyCountListResponseBody : Body
	{
		public DateTime date;
		public PDMagicPowderExchangeProductBuyCount[] magicPowderExchangeProductBuyCounts;
	}
}
