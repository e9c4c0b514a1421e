/*
 * Empty command; the response returns marketProductLogItems, a PDMarketProductLogItem array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class MarketProductLogsCommandBody : Body
	{
	}

	public class MarketProductLogsResponseBody : Body
	{
		public PDMarketProductLogItem[] marketProductLogItems;
	}
}
