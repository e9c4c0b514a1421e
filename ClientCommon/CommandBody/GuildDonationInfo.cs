/*
 * Request is empty; the reply returns donation counts, guild unOwnGold and waterOfLife, level,
 * masterName and memberCount.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildDonationInfoCommandBody : Body
	{
	}

	public class GuildDonationInfoResponseBody : Body
	{
		public PDAccountHeroGuildDonationCount[] guildDonationCounts;
		public long guildUnOwnGold;
		public int guildWaterOfLife;
		public int level;
		public string masterName;
		public int memberCount;
	}
}
