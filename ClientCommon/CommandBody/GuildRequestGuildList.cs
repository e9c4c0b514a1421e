/*
 * Request sets isOnlyAutoJoinGuild as a filter; the reply returns a PDGuild array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildRequestGuildListCommandBody : Body
	{
		public bool isOnlyAutoJoinGuild;
	}

	public class GuildRequestGuildListResponseBody : Body
	{
		public PDGuild[] guilds;
	}
}
