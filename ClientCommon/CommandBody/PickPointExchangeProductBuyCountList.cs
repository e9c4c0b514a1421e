/*
 * Empty command; the response returns buyCounts, a PDPickPointExchangeProductBuyCount array,
 * together with a DateTime date.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PickPointExchangeProductBuyCountListCommandBody : Body
	{
	}

	public class PickPointExchangeProductBuyCountListResponseBody : Body
	{
		public PDPickPointExchangeProductBuyCount[] buyCounts;
		public DateTime date;
	}
}
