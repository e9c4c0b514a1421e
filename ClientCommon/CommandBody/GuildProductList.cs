/*
 * Request is empty; the reply returns per-product counts, guild unOwnGold, waterOfLife and level.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildProductListCommandBody : Body
	{
	}

	public class GuildProductListResponseBody : Body
	{
		public PDAccountHeroGuildProductCount[] guildProductCounts;
		public long guildUnOwnGold;
		public int guildWaterOfLife;
		public int level;
	}
}
