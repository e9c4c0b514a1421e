/*
 * Request gives a count; the reply returns changed slots, dailyGuildDonationCount, guildPoint and
 * guildWaterOfLife.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildDonationWaterOfLifeCommandBody : Body
	{
		public int count;
	}

	public class GuildDonationWaterOfLifeResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int dailyGuildDonationCount;
		public int guildPoint;
		public int guildWaterOfLife;
	}
}
