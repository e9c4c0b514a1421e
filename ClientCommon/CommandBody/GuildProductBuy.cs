/*
 * Request gives an int productId; the reply returns changed slots, dailyBuyProductCount and
 * guildPoint.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildProductBuyCommandBody : Body
	{
		public int productId;
	}

	public class GuildProductBuyResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int dailyBuyProductCount;
		public int guildPoint;
	}
}
