/*
 * Request gives a donation count; the reply returns the daily count, guildPoint, guildUnOwnGold
 * and UnOwnGold, which is capitalised unlike the others.
 */
namespace ClientCommon.CommandBody
{
	public class GuildDonationUnOwnGoldCommandBody : Body
	{
		public int count;
	}

	public class GuildDonationUnOwnGoldResponseBody : Body
	{
		public int dailyGuildDonationCount;
		public int guildPoint;
		public long guildUnOwnGold;
		public long UnOwnGold;
	}
}
