/*
 * Request is empty; the reply returns guildOwnBuffs with guild unOwnGold and waterOfLife.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildOwnBuffInfoCommandBody : Body
	{
	}

	public class GuildOwnBuffInfoResponseBody : Body
	{
		public PDGuildOwnBuff[] guildOwnBuffs;
		public long guildUnOwnGold;
		public int guildWaterOfLife;
	}
}
